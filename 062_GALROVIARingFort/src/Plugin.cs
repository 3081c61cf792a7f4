/*
 * Loads the Ring Fort mod at game start by registering its ability first and then applying every
 * Harmony patch in the assembly.
 */
using BepInEx;
using HarmonyLib;
using UnityEngine;

namespace GALROVIA.RingFort
{
    [BepInPlugin(PluginGuid, PluginName, PluginVersion)]
    public class Plugin : BaseUnityPlugin
    {
        public const string PluginGuid = "galrovia.ringfort";
        public const string PluginName = "NorveDor Fort";
        public const string PluginVersion = "1.0.0";

        private void Awake()
        {
            // Init must run before PatchAll because each patch reads RingFortAPI.ability.Id, which
            // stays null until registration.
            RingFortAPI.Init();

            Harmony harmony = new Harmony(PluginGuid);
            harmony.PatchAll();

            Logger.LogInfo("NorveDor Fort Loaded");
        }
    }
}
