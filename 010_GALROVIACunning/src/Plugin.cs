/*
 * Plugin entry point: on Awake it registers the Cunning ability through CunningAPI.Init, then
 * applies this assembly's Harmony patches, logging before and after.
 */
using BepInEx;
using UnityEngine;

namespace GALROVIA.Cunning
{
    [BepInPlugin(PluginGuid, PluginName, PluginVersion)]
    public class Plugin : BaseUnityPlugin
    {
        /// <summary>
        /// Also used as the Harmony instance id, which tags the patches this plugin applies.
        /// </summary>
        private const string PluginGuid = "GALROVIA.Cunning";
        private const string PluginName = "GALROVIA Cunning";
        private const string PluginVersion = "1.0.0";

        private void Awake()
        {
            Debug.Log("GALROVIA Cunning Loading...");

            // Initialize the ability
            CunningAPI.Init();

            // Apply Harmony patches
            var harmony = new HarmonyLib.Harmony(PluginGuid);
            harmony.PatchAll();

            Debug.Log("GALROVIA Cunning Loaded!");
        }
    }
}
