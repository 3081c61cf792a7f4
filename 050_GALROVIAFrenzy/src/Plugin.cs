namespace GALROVIA.Frenzy;


using BepInEx;
using HarmonyLib;
using UnityEngine;
using DiskCardGame;
using InscryptionAPI;

// BepInEx plugin entry point that loads the mod into Inscryption.
[BepInPlugin("GALROVIA.Frenzy", "GALROVIA Frenzy", "1.0.0")]
public class Plugin : BaseUnityPlugin
{
    // Runs once when the plugin is loaded.
    private void Awake()
    {
        // Registers API data such as the ability and its behaviour.
        FrenzyAPI.Init();

        // Creates the Harmony instance used to apply patches.
        Harmony harmony = new Harmony("GALROVIA.Frenzy");

        // Applies any patches defined in this assembly.
        harmony.PatchAll();

        // Logs that the plugin has successfully loaded.
        Logger.LogInfo("GALROVIA Frenzy Loaded");
    }
}
