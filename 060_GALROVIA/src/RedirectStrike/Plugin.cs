/*
 * BepInEx entry point that, on Awake, registers the Redirect Strike ability and then applies every
 * Harmony patch in the assembly under the plugin GUID.
 */
using BepInEx;

namespace GALROVIA.RedirectStrike {
    [BepInPlugin(GUID, NAME, VERSION)]
    public class Plugin : BaseUnityPlugin {
        public const string GUID = "GALROVIA.RedirectStrike";
        public const string NAME = "GALROVIA Redirect Strike";
        public const string VERSION = "1.0.0";

        private void Awake() {
            Logger.LogInfo("Redirect Strike Plugin loaded");
            // Init fills RedirectStrikeAPI.ability, which the patches read.
            RedirectStrikeAPI.Init();
            var harmony = new HarmonyLib.Harmony(GUID);
            harmony.PatchAll();
            Logger.LogInfo("Redirect Strike initialized");
        }
    }
}
