/*
 * On load, stores the logger, registers the challenges, then creates the two slot modifications
 * and stores each one's id on its class. Only after that does it apply the two patches registered
 * by hand and then every attribute-driven Harmony patch.
 */
using BepInEx;
using BepInEx.Logging;
using HarmonyLib;
using InscryptionAPI.Slots;

namespace PritaTor
{
    [BepInPlugin("GALROVIA.Challenge", "GALROVIA Challenge", "1.0.0")]
    public class Plugin : BaseUnityPlugin
    {
        internal static ManualLogSource Log;

        private void Awake()
        {
            Log = Logger;
            // Registers the challenges (and their incompatibilities) before any patch reads their types.
            ChallengeRegistry.Register();
            // The id returned by SlotModificationManager.New is kept in a static field that the
            // slot class reads later.
            WaterForestSlot.SlotType = SlotModificationManager.New("GALROVIA.Challenge", "Submerge Slot", typeof(WaterForestSlot));
            NetherworldSlotModification.SlotType = SlotModificationManager.New("GALROVIA.Challenge", "Netherworld Slot", typeof(NetherworldSlotModification));
            var harmony = new Harmony("GALROVIA.Challenge");
            BrokenBagPatch.Apply(harmony);
            CampfireChallengesPatch.Apply(harmony);
            harmony.PatchAll();
        }
    }
}
