/*
 * Registers the Wolf and Warg sigil, then applies every Harmony patch in this assembly. Init runs
 * first so the ability id exists before any patched method reads it.
 */
using BepInEx;
using HarmonyLib;
using UnityEngine;

namespace GALROVIA.WolfJackal
{
    [BepInPlugin(
        "GALROVIA.WolfJackal",
        "GALROVIA WolfJackal",
        "1.0.0"
    )]
    public class Plugin : BaseUnityPlugin
    {
        private void Awake()
        {
            WolfAndJackalAPI.Init();

            Harmony harmony = new Harmony("GALROVIA.WolfJackal");
            harmony.PatchAll();

            Debug.Log("GALROVIA WolfJackal Loaded");
        }
    }
}
