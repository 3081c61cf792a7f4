/*
 * Replaces the damage an Insect deals to a Pitfall Trap card with the trap's trigger. A postfix on
 * CombatPhaseManager.SlotAttackSlot wraps the attack coroutine so that, during each of its steps,
 * a shared static context holds the attacking and defending cards. A prefix on
 * PlayableCard.TakeDamage runs when TakeDamage is called, which happens inside such a step. It
 * uses the context to confirm the damage comes from that attack before swapping in the trap's
 * coroutine.
 */
using System.Collections;
using System.Collections.Generic;
using DiskCardGame;
using HarmonyLib;
using UnityEngine;

namespace GALROVIA.PitfallTrap
{
    /// <summary>
    /// Holds values only during a single MoveNext of a wrapped attack and is cleared after each
    /// one.
    /// </summary>
    internal static class PitfallTrapAttackContext
    {
        internal static PlayableCard AttackingCard;
        internal static PlayableCard TargetCard;

        internal static void Set(PlayableCard attackingCard, PlayableCard targetCard)
        {
            AttackingCard = attackingCard;
            TargetCard = targetCard;
        }

        internal static void Clear()
        {
            AttackingCard = null;
            TargetCard = null;
        }
    }

    [HarmonyPatch(typeof(CombatPhaseManager), "SlotAttackSlot")]
    internal static class PitfallTrap_SlotAttackSlot_Patch
    {
        [HarmonyPostfix]
        private static void Postfix(
            CardSlot attackingSlot,
            CardSlot opposingSlot,
            ref IEnumerator __result
        )
        {
            if (__result == null)
                return;

            // Cards are captured when SlotAttackSlot is called, before its coroutine runs; an
            // empty slot gives null, and the prefix then ignores the attack.
            PlayableCard attackingCard = attackingSlot != null ? attackingSlot.Card : null;
            PlayableCard targetCard = opposingSlot != null ? opposingSlot.Card : null;

            __result = WrapAttackCoroutine(__result, attackingCard, targetCard);
        }

        private static IEnumerator WrapAttackCoroutine(
            IEnumerator original,
            PlayableCard attackingCard,
            PlayableCard targetCard
        )
        {
            try
            {
                while (true)
                {
                    // The context is set right before each step and cleared right after, even if
                    // the step throws. TakeDamage calls from other coroutines between steps
                    // therefore never see this attack.
                    PitfallTrapAttackContext.Set(attackingCard, targetCard);

                    bool hasNext;
                    try
                    {
                        hasNext = original.MoveNext();
                    }
                    finally
                    {
                        PitfallTrapAttackContext.Clear();
                    }

                    if (!hasNext)
                        break;

                    yield return original.Current;
                }
            }
            finally
            {
                // Also clears the context if iteration stops early or the wrapper is disposed
                // partway through the attack.
                PitfallTrapAttackContext.Clear();
            }
        }
    }

    [HarmonyPatch(typeof(PlayableCard), "TakeDamage")]
    public static class PitfallTrapPatch
    {
        [HarmonyPrefix]
        public static bool Prefix(
            PlayableCard __instance,
            int damage,
            PlayableCard attacker,
            ref IEnumerator __result
        )
        {
            if (__instance == null)
                return true;

            if (attacker == null)
                return true;

            // Only damage from this attack's attacker to its target counts; any other damage dealt
            // during the same step fails these matches.
            if (
                PitfallTrapAttackContext.AttackingCard == null
                || PitfallTrapAttackContext.TargetCard == null
            )
                return true;

            if (attacker != PitfallTrapAttackContext.AttackingCard)
                return true;

            if (__instance != PitfallTrapAttackContext.TargetCard)
                return true;

            if (__instance.Dead)
                return true;

            if (!__instance.HasAbility(PitfallTrapAPI.ability.Id))
                return true;

            if (attacker.Info == null || attacker.Info.tribes == null)
                return true;

            if (!attacker.Info.tribes.Contains(Tribe.Insect))
                return true;

            PitfallTrapBehaviour pitfallBehaviour = GetPitfallBehaviour(__instance);
            if (pitfallBehaviour == null)
                return true;

            // Returning false skips the original TakeDamage, so no damage is applied and the
            // caller runs TriggerPitfall instead.
            __result = pitfallBehaviour.TriggerPitfall(attacker);
            return false;
        }

        /// <summary>
        /// Returns the first PitfallTrapBehaviour component, or null, in which case the card takes
        /// damage normally.
        /// </summary>
        private static PitfallTrapBehaviour GetPitfallBehaviour(PlayableCard card)
        {
            if (card == null)
                return null;

            AbilityBehaviour[] behaviours = card.GetComponents<AbilityBehaviour>();
            if (behaviours == null)
                return null;

            for (int i = 0; i < behaviours.Length; i++)
            {
                PitfallTrapBehaviour pitfall = behaviours[i] as PitfallTrapBehaviour;
                if (pitfall != null)
                    return pitfall;
            }

            return null;
        }
    }
}
