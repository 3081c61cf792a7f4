/*
 * On load, registers the Cunning sigil first, then applies the Harmony patches found in this
 * assembly, logging before and after.
 */
using BepInEx;
using HarmonyLib;
using UnityEngine;

namespace GALROVIA.Cunning
{
    [BepInPlugin("GALROVIA.Cunning", "GALROVIA Cunning", "1.0.0")]
    public class Plugin : BaseUnityPlugin
    {
        private void Awake()
        {
            Debug.Log("GALROVIA Cunning Loading...");
            CunningAPI.Init();
            new Harmony("GALROVIA.Cunning").PatchAll();
            Debug.Log("GALROVIA Cunning Loaded!");
        }
    }
}
