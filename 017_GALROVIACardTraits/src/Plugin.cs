/*
 * BepInEx entry point. Awake applies the assembly's Harmony patch classes and creates the dialogue
 * runner so it starts polling the queue.
 */
using BepInEx;
using HarmonyLib;

namespace GALROVIA.CardTraits
{
    [BepInPlugin("GALROVIA.CardTraits", "GALROVIA CardTraits", "1.0.0")]
    public class Plugin : BaseUnityPlugin
    {
        private void Awake()
        {
            Harmony harmony = new Harmony("GALROVIA.CardTraits");
            harmony.PatchAll();

            _ = CardTraitDialogueRunner.Instance;

            Logger.LogInfo("GALROVIA CardTraits Loaded");
        }
    }
}
