using System;
using System.Collections.Generic;
using DiskCardGame;
using HarmonyLib;
using UnityEngine;
using GALROVIA.Hallucinogenic;

namespace GALROVIA.Hallucinogenic
{
    /// <summary>
    /// This runs after the game picks the slots that the attacking card (__instance) will strike.
    /// It then swaps out each entry that holds a Hallucinogenic card.
    /// </summary>
    [HarmonyPatch(typeof(PlayableCard), nameof(PlayableCard.GetOpposingSlots))]
    public static class HallucinogenicPatch
    {
        /// <summary>
        /// This value only ever increases and is never reset. It keeps repeat calls from getting
        /// the same seed.
        /// </summary>
        private static int randomCounter = 0;

        [HarmonyPostfix]
        public static void Postfix(PlayableCard __instance, ref List<CardSlot> __result)
        {
            // basic safety
            if (__instance == null || __instance.Slot == null || __result == null || __result.Count == 0)
                return;

            // if ability wasn’t found, just do nothing
            if (HallucinogenicAPI.ability == null)
                return;

            // The loop walks a copy, so index i still matches the original entry while __result[i]
            // is overwritten.
            var original = new List<CardSlot>(__result);
            List<CardSlot> randomTargets = null;

            for (int i = 0; i < original.Count; i++)
            {
                var slot = original[i];
                if (slot == null || slot.Card == null) continue;

                var targetCard = slot.Card;

                // only affect cards that have the Hallucinogenic ability
                if (!targetCard.HasAbility(HallucinogenicAPI.ability.Id))
                    continue;

                // keep direct attacks always valid
                if (__instance.CanAttackDirectly(slot))
                    continue;

                // lazy-build list of candidate slots
                if (randomTargets == null)
                    randomTargets = GetRandomTargets(__instance, slot);

                // With no candidates, the original target stays.
                if (randomTargets.Count == 0)
                    continue;

                // build a quasi-random seed
                int seed = GetNextRandomSeed();
                // For example, with seed 10, slot 2, i 0 and counter 5, the result is
                // ((10*31+2)*31+0)*31+5 = 299837. Overflow wraps around.
                seed = seed * 31 + __instance.Slot.Index;
                seed = seed * 31 + i;
                seed = seed * 31 + (randomCounter++);

                float r = SeededRandom.Value(seed);
                // The clamp keeps r = 1 in range. For example, r = 0.7 with 3 candidates picks
                // index 2.
                int idx = Mathf.Clamp(Mathf.FloorToInt(r * randomTargets.Count), 0, randomTargets.Count - 1);

                __result[i] = randomTargets[idx];
            }
        }

        private static List<CardSlot> GetRandomTargets(PlayableCard attacker, CardSlot hallucinogenicSlot)
        {
            var list = new List<CardSlot>();
            var board = BoardManager.Instance;

            // safety: if board doesn’t exist, return empty list
            if (board == null)
                return list;

            // combine both sides’ slot lists
            var allSlots = new List<CardSlot>();
            // Both sides are included, and empty slots are allowed as targets.
            allSlots.AddRange(board.PlayerSlotsCopy);
            allSlots.AddRange(board.OpponentSlotsCopy);

            foreach (var s in allSlots)
            {
                if (s == null) continue;

                // don’t allow the attacker's own slot
                if (s == attacker.Slot) continue;

                // don’t allow targeting the Hallucinogenic card itself
                if (s == hallucinogenicSlot) continue;

                // don’t allow another Hallucinogenic card as a target
                if (s.Card != null &&
                    HallucinogenicAPI.ability != null &&
                    s.Card.HasAbility(HallucinogenicAPI.ability.Id))
                    continue;

                list.Add(s);
            }

            return list;
        }

        private static int GetNextRandomSeed()
        {
            var save = SaveManager.SaveFile;
            if (save == null)
                return 0;

            // This returns the current seed, then bumps the stored one, so the next call differs.
            // It returns 0 when there is no save.
            int seed = save.GetCurrentRandomSeed();

            // manually bump the run's random seed so it doesn't repeat
            var randomSeedField = AccessTools.Field(typeof(SaveFile), "randomSeed");
            if (randomSeedField != null)
            {
                int current = (int)randomSeedField.GetValue(save);
                randomSeedField.SetValue(save, current + 1);
            }

            return seed;
        }
    }
}
