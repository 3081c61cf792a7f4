/*
 * BepInEx entry point. On Awake it applies every Harmony patch in this assembly under the plugin
 * id, then registers the Slow Strike ability, logging before and after.
 */
using BepInEx;
using InscryptionAPI.Helpers;
using GALROVIA.SmallSigils;
using UnityEngine;
using BepInEx.Logging;
using HarmonyLib;
using InscryptionAPI.Guid;
using InscryptionAPI.Ascension;
using InscryptionAPI.Triggers;
using InscryptionAPI.Sound;
using InscryptionAPI.Card;
using InscryptionAPI.Slots;
using InscryptionAPI.Encounters;
using DiskCardGame;


namespace GALROVIA.SlowStrike
{
    [BepInPlugin("GALROVIA.SlowStrike", "GALROVIA Slow Strike", "1.0.0")]
    public class SlowStrikePlugin : BaseUnityPlugin
    {
        void Awake()
        {
            Logger.LogInfo("[GALROVIA Slow Strike] Loading...");
            var harmony = new HarmonyLib.Harmony("GALROVIA.SlowStrike");
            harmony.PatchAll();
            SlowStrikeAPI.Init();
            Logger.LogInfo("[GALROVIA Slow Strike] Loaded!");
        }
    }
}
