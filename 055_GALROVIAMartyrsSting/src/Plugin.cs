/*
 * On load, registers the Martyr's Sting icon, then applies the Harmony patches and logs that
 * loading finished.
 */
using BepInEx;
using DiskCardGame;
using HarmonyLib;
using UnityEngine;

namespace GALROVIA.MartyrsSting
{
    [BepInPlugin(PluginGuid, PluginName, PluginVersion)]
    public class Plugin : BaseUnityPlugin
    {
        public const string PluginGuid = "GALROVIA.MartyrsSting";
        public const string PluginName = "GALROVIA Martyr's Sting";
        public const string PluginVersion = "1.0.0";

        private void Awake()
        {
            MartyrsSting.Init();
            Harmony harmony = new(PluginGuid);
            // PatchAll scans this assembly for Harmony patch classes and applies each one.
            harmony.PatchAll();
            Logger.LogInfo($"{PluginName} Loaded");
        }
    }
}
