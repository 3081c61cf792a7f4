/*
 * BepInEx entry point that registers the Blood Acolyte ability when the plugin loads, then applies
 * every Harmony patch in the assembly, so the ability id exists before the Sacrifice patch reads
 * it.
 */
using BepInEx;
using HarmonyLib;
using GALROVIA.BloodAcolyte;
using UnityEngine;

namespace SolvaRix
{
    [BepInPlugin("GALROVIA.Blood_Acolyte", "GALROVIA Blood Acolyte", "1.0.0")]
    public class Plugin : BaseUnityPlugin
    {
        private void Awake()
        {
            Logger.LogInfo("[GALROVIA Blood Acolyte] Loading...");

            BloodAcolyteAPI.Init();

            Harmony harmony = new Harmony("GALROVIA.Blood_Acolyte");
            harmony.PatchAll();

            Logger.LogInfo("[GALROVIA Blood Acolyte] Loaded!");
        }
    }
}
