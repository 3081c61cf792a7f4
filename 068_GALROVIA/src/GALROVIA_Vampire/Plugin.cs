/*
 * BepInEx entry point. On load it registers the Vampire ability, then applies any Harmony patches
 * in this assembly under the plugin GUID.
 */
using BepInEx;
using HarmonyLib;
using GALROVIA.Vampire;

namespace GALROVIA_Vampire
{
    [BepInPlugin(GUID, NAME, VERSION)]
    public class Plugin : BaseUnityPlugin
    {
        public const string GUID = "GALROVIA.Vampire";
        public const string NAME = "GALROVIA Vampire";
        public const string VERSION = "1.0.0";

        private void Awake()
        {
            VampireAPI.Init();

            Harmony harmony = new Harmony(GUID);
            harmony.PatchAll();

            Logger.LogInfo("GALROVIA Vampire loaded.");
        }
    }
}
