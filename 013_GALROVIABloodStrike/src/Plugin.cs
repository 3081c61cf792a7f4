/*
 * BepInEx entry point: Awake applies every Harmony patch in this assembly, then registers Blood
 * Strike and logs that loading finished.
 */
using BepInEx;
using HarmonyLib;
using InscryptionAPI.Card;

namespace GALROVIA.BloodStrike
{
    [BepInPlugin("GALROVIA.BloodStrike", "OblaRa Strike", "1.0.0")]
    public class Plugin : BaseUnityPlugin
    {
        private void Awake()
        {
            var harmony = new Harmony("GALROVIA.BloodStrike");
            harmony.PatchAll();

            BloodStrikeAPI.Init();

            Logger.LogInfo("OblaRa Strike Loaded");
        }
    }
}
