/*
 * BepInEx entry point: on load it applies this assembly's Harmony patches, then registers the Raid
 * ability through RaidAPI.Init, logging before and after.
 */
using BepInEx;
using UnityEngine;
using HarmonyLib;
using DiskCardGame;
using InscryptionAPI.Helpers;
using InscryptionAPI.Card;
using GALROVIA.SmallSigils;

namespace GALROVIA.Raid
{
    [BepInPlugin(PluginGuid, PluginName, PluginVersion)]
    public class RaidPlugin : BaseUnityPlugin
    {
        private const string PluginGuid = "GALROVIA.Raid";
        private const string PluginName = "GALROVIA Raid";
        private const string PluginVersion = "1.0.0";

        private void Awake()
        {
            Logger.LogInfo("[GALROVIA Raid] Plugin loaded.");
            // Uses the same string as PluginGuid as the Harmony instance id.
            var harmony = new Harmony("GALROVIA.Raid");
            harmony.PatchAll();
            RaidAPI.Init();
            Logger.LogInfo("[GALROVIA Raid] Ability initialized.");
        }
    }
}
