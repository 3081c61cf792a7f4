/*
 * Adds extra attack targets for on-board cards that carry the sigil. After GetOpposingSlots builds
 * its list, the postfix appends more slots for DoubleStrike, SplitStrike and TriStrike, and each
 * appended slot is one more strike. A per-card dictionary guards against re-entry while the body
 * runs.
 */
using System;
using System.Collections.Generic;
using HarmonyLib;
using DiskCardGame;
using UnityEngine;

namespace GALROVIA.WolfJackal
{
    [HarmonyPatch(typeof(PlayableCard), "GetOpposingSlots")]
    public static class WolfAndJackalAttackPatch
    {
        /// <summary>
        /// Holds an entry for a card only while that card's postfix body runs. The finally block
        /// removes it even if an exception is thrown.
        /// </summary>
        private static Dictionary<PlayableCard, bool> Processing = new Dictionary<PlayableCard, bool>();

        [HarmonyPostfix]
        public static void Postfix(
            PlayableCard __instance,
            ref List<CardSlot> __result
        )
        {
            if (__instance == null || __result == null)
                return;

            if (!__instance.OnBoard)
                return;

            if (!HasWolf(__instance))
                return;

            // A nested call for the same card returns the list unchanged, so extra slots are not
            // added recursively.
            if (Processing.ContainsKey(__instance) && Processing[__instance])
                return;
            Processing[__instance] = true;
            try
            {
                // Extra strike for DoubleStrike
                if (__instance.HasAbility(Ability.DoubleStrike))
                {
                    // Entries may repeat in __result, so appending the opposing slot again adds
                    // one more strike on it.
                    CardSlot slot =
                        __instance.Slot.opposingSlot;

                    if (slot != null)
                    {
                        __result.Add(slot);
                    }
                }

                // Extra strike for SplitStrike
                if (__instance.HasAbility(Ability.SplitStrike))
                {
                    var opposing = __instance.Slot.opposingSlot;

                    // Every non-null neighbour of the opposing slot is appended once more.
                    List<CardSlot> adjacent =
                        Singleton<BoardManager>.Instance.GetAdjacentSlots(opposing);

                    if (adjacent != null)
                    {
                        foreach (CardSlot slot in adjacent)
                        {
                            if (slot == null)
                                continue;

                            __result.Add(slot);
                        }
                    }
                }

                // Extra strike for TriStrike
                if (__instance.HasTriStrike())
                {
                    List<CardSlot> attacked =
                        new List<CardSlot>();

                    CardSlot opposing =
                        __instance.Slot.opposingSlot;

                    if (opposing != null)
                    {
                        attacked.Add(opposing);
                    }

                    List<CardSlot> adjacent =
                        Singleton<BoardManager>.Instance.GetAdjacentSlots(opposing);

                    if (adjacent != null)
                    {
                        foreach (CardSlot slot in adjacent)
                        {
                            if (slot == null)
                                continue;

                            attacked.Add(slot);
                        }
                    }

                    // Orders the TriStrike slots by ascending Index before appending. For example,
                    // opposing index 1 with neighbours 2 and 0 becomes 0, 1, 2.
                    attacked.Sort(
                        (a, b) => a.Index - b.Index
                    );

                    foreach (CardSlot slot in attacked)
                    {
                        __result.Add(slot);
                    }
                }
            }
            finally
            {
                Processing.Remove(__instance);
            }
        }

        /// <summary>
        /// Scans Info.Abilities for the registered id. It reads WolfAndJackalAPI.ability without a
        /// null check, so it needs Init to have run.
        /// </summary>
        public static bool HasWolf(PlayableCard card)
        {
            if (card == null || card.Info == null)
            {
                return false;
            }

            foreach (Ability ability in card.Info.Abilities)
            {
                if (ability == WolfAndJackalAPI.ability.Id)
                {
                    return true;
                }
            }

            return false;
        }
    }
}
