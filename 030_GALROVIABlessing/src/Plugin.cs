/*
 * BepInEx entry point: Awake stores the instance statically, then PatchAll installs every Harmony
 * patch class in this assembly, including both Wind postfixes.
 */
using BepInEx;
using HarmonyLib;
using DiskCardGame;
using UnityEngine;

namespace GALROVIA.Blessing
{
    [BepInPlugin("GALROVIA.Blessing", "GALROVIA Blessing", "1.0.0")]
    public class Plugin : BaseUnityPlugin
    {
        public static Plugin Instance;

        private Harmony harmony;

        private void Awake()
        {
            Instance = this;

            harmony = new Harmony("GALROVIA.Blessing");
            harmony.PatchAll();

            Logger.LogInfo("[GALROVIA.Blessing] Loaded.");
        }
    }
}
