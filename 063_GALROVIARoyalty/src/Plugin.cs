/*
 * Registers the Royalty stat icon when the plugin loads, then applies all Harmony patches in this
 * assembly and logs completion.
 */
using BepInEx;
using InscryptionAPI.Card;
using InscryptionAPI.Helpers;
using DiskCardGame;
using HarmonyLib;
using UnityEngine;

namespace GALROVIA.Royalty
{
    [BepInPlugin("GALROVIA.Royalty", "GALROVIA Royalty", "1.0.0")]
    public class Plugin : BaseUnityPlugin
    {
        private void Awake()
        {
    		// Init stores the icon id that Royalty.IconType later returns.
    		Royalty.Init();
    		Harmony harmony = new Harmony("GALROVIA.Royalty");
    		harmony.PatchAll();
            Logger.LogInfo("GALROVIA Royalty Loaded");
        }
    }
}
