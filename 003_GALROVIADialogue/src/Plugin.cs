/*
 * Plugin entry point: loads saved dialogue records, then applies every Harmony patch in the
 * assembly and logs that it loaded.
 */
using BepInEx;
using HarmonyLib;
using UnityEngine;

namespace GALROVIA.Dialogue
{
    [BepInPlugin(
        "GALROVIA.Dialogue",
        "GALROVIA Dialogue",
        "1.0.0"
    )]
    public class Plugin : BaseUnityPlugin
    {
        private void Awake()
        {
            GALROVIA_SaveManager.Load();

            Harmony harmony =
                new Harmony(
                    "GALROVIA.Dialogue"
                );

            harmony.PatchAll();

            Debug.Log(
                "GALROVIA Dialogue Loaded"
            );
        }
    }
}
