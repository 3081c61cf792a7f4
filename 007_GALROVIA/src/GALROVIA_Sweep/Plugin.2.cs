/*
 * Serves as the BepInEx entry point: it registers the Sweep ability and applies Harmony patches on
 * load.
 */
using BepInEx;
using HarmonyLib;

namespace GALROVIA_Sweep
{
    [BepInPlugin(GUID, NAME, VERSION)]
    public class Plugin : BaseUnityPlugin
    {
        public const string GUID = "GALROVIA.Sweep";
        public const string NAME = "GALROVIA Sweep";
        public const string VERSION = "1.0.0";

        private void Awake()
        {
            // Registers the ability whose Id SweepBehaviour and SweepPatch look up.
            GALROVIA.Sweep.SweepAPI.Init();
            var harmony = new Harmony(GUID);
            harmony.PatchAll();
            Logger.LogInfo("GALROVIA Sweep loaded.");
        }
    }
}
