/*
 * Replaces the opposing slots of a card with the Random ability by slots picked from the other
 * side's row, keeping the original number of attacks. Each pick is seeded from the save's random
 * seed, the card's slot index, the attack number and a static counter shared by all calls, so
 * repeated calls give different targets.
 */
using HarmonyLib;
using System.Collections.Generic;
using DiskCardGame;
using UnityEngine;

namespace GALROVIA.Random
{
    [HarmonyPatch(typeof(PlayableCard), "GetOpposingSlots")]
    public static class RandomPatch
    {
        private static int randomCounter;

        [HarmonyPostfix]
        public static void Postfix(PlayableCard __instance, ref List<CardSlot> __result)
        {
            if (__instance == null || __instance.Slot == null || __result == null)
                return;

            if (RandomAPI.ability == null || !__instance.HasAbility(RandomAPI.ability.Id))
                return;

            // A card owned by the opponent targets the player's row, and any other card targets
            // the opponent's row.
            var opponentSlots = __instance.OpponentCard
                ? BoardManager.Instance.PlayerSlotsCopy
                : BoardManager.Instance.OpponentSlotsCopy;

            if (opponentSlots == null || opponentSlots.Count == 0)
                return;

            int count = __result.Count;
            // An empty result means no attacks, so there is nothing to replace.
            if (count <= 0)
                return;

            List<CardSlot> randomized = new List<CardSlot>();
            for (int i = 0; i < count; i++)
            {
                int seed = GetRandomSeed(__instance, i);
                float normalized = SeededRandom.Value(seed);
                // For example, 0.6 with 4 slots gives floor(2.4) = 2; the clamp keeps 1.0 from
                // giving index 4.
                int targetIndex = Mathf.FloorToInt(normalized * opponentSlots.Count);
                targetIndex = Mathf.Clamp(targetIndex, 0, opponentSlots.Count - 1);
                // The same slot may be picked more than once.
                randomized.Add(opponentSlots[targetIndex]);
            }

            __result = randomized;
        }

        private static int GetRandomSeed(PlayableCard card, int attackIndex)
        {
            int saveSeed = SaveManager.SaveFile.GetCurrentRandomSeed();
            int slotIndex = card != null && card.Slot != null ? card.Slot.Index : 0;
            // The counter advances on every pick and is never reset, so the same card and attack
            // number still get a new seed each time.
            int counter = randomCounter++;

            int seed = saveSeed;
            // Integer overflow wraps silently in C#'s default unchecked context.
            seed = seed * 31 + slotIndex;
            seed = seed * 31 + attackIndex;
            seed = seed * 31 + counter;
            return seed;
        }
    }
}
