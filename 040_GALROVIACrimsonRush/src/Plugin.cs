/*
 * BepInEx entry point. On Awake it registers the ability first, then applies every Harmony patch
 * in this assembly under the plugin's GUID. An exception from either step is logged rather than
 * thrown.
 */
using BepInEx;
using UnityEngine;

namespace GALROVIA.CrimsonRush
{
    [BepInPlugin(
        PluginGuid,
        PluginName,
        PluginVersion
    )]
    public class Plugin : BaseUnityPlugin
    {
        public const string PluginGuid = "GALROVIA.CrimsonRush";
        public const string PluginName = "GALROVIA Crimson Rush";
        public const string PluginVersion = "1.0.0";

        private void Awake()
        {
            Debug.Log(
                "[GALROVIA Crimson Rush] Plugin loaded."
            );

            // If Init throws, PatchAll never runs and combat stays unpatched.
            try
            {
                CrimsonRushAPI.Init();
                new HarmonyLib.Harmony(PluginGuid).PatchAll();

                Debug.Log(
                    "[GALROVIA Crimson Rush] Crimson Rush registered."
                );
            }
            catch (System.Exception e)
            {
                Debug.LogError(
                    "[GALROVIA Crimson Rush] Failed to initialize:"
                );

                Debug.LogError(e);
            }
        }
    }
}
