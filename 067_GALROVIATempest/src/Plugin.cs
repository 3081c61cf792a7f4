/*
 * BepInEx entry point that registers the Tempest ability on load, then applies all Harmony patches
 * in this assembly.
 */
using BepInEx;
using HarmonyLib;

namespace GALROVIA.Tempest
{
    [BepInPlugin(PluginGuid, PluginName, PluginVersion)]
    public class Plugin : BaseUnityPlugin
    {
        public const string PluginGuid = "GALROVIA.Tempest";
        public const string PluginName = "GALROVIA Tempest";
        public const string PluginVersion = "1.0.0";

        /// <summary>
        /// Unity calls Awake once when the plugin loads.
        /// </summary>
        private void Awake()
        {
            TempestAPI.Init();
            Harmony harmony = new Harmony(PluginGuid);
            harmony.PatchAll();
        }
    }
}
