/*
 * BepInEx entry point. Awake registers the ability first, then applies the Harmony patches
 * declared in this assembly.
 */
using BepInEx;
using HarmonyLib;
using InscryptionAPI.Card;

namespace GALROVIA.Gorebound
{
    [BepInPlugin("GALROVIA.Gorebound", "GALROVIA Gorebound", "1.0.0")]
    public class Plugin : BaseUnityPlugin
    {
        private void Awake()
        {
            GoreboundAPI.Init();
            Harmony harmony = new Harmony("GALROVIA.Gorebound");
            harmony.PatchAll();
            Logger.LogInfo("[GALROVIA] Gorebound loaded.");
        }
    }
}
