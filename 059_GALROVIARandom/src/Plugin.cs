/*
 * Plugin entry point: on load it registers the Random ability, then applies this assembly's
 * Harmony patches.
 */
using BepInEx;
using HarmonyLib;
using InscryptionAPI.Card;

namespace GALROVIA.Random
{
    [BepInPlugin("GALROVIA.Random", "GALROVIA Random", "1.0.0")]
    public class Plugin : BaseUnityPlugin
    {
        private void Awake()
        {
            // Runs before patching so the ability id already exists when the postfix checks for
            // it.
            RandomAPI.Init();
            var harmony = new Harmony("GALROVIA.Random");
            harmony.PatchAll();
        }
    }
}
