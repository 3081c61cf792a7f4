/*
 * Makes cards with Sweep hit every living enemy card for 1. GetOpposingSlots is widened to all
 * enemy slots holding a non-dead card, and TakeDamage clamps damage from a Sweep attacker to 1.
 * While SlotAttackSlot runs, the Attack getter also reports 1 for the attacking Sweep card whose
 * target is alive. That last case relies on shared static state, which the wrapped attack
 * coroutine sets just before each MoveNext step and clears right after it.
 */
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using DiskCardGame;
using HarmonyLib;
using UnityEngine;

namespace GALROVIA.Sweep;

// Tracks the attacking card and its target slot while an attack is running.
public static class SweepAttackContext
{
    public static PlayableCard AttackingCard;
    public static CardSlot TargetSlot;

    public static void Set(PlayableCard attackingCard, CardSlot targetSlot)
    {
        AttackingCard = attackingCard;
        TargetSlot = targetSlot;
    }

    public static void Clear()
    {
        AttackingCard = null;
        TargetSlot = null;
    }

    /// <summary>
    /// An empty or dead target returns false, so the card's normal Attack value is kept.
    /// </summary>
    public static bool ShouldUseOneAttack(PlayableCard card)
    {
        if (card == null || card != AttackingCard || TargetSlot == null || TargetSlot.Card == null || TargetSlot.Card.Dead)
            return false;

        return card.HasAbility(SweepAPI.ability.Id);
    }
}

[HarmonyPatch]
public static class SweepAttackContextPatch
{
    private static MethodBase TargetMethod()
    {
        // The target method returns an IEnumerator, so its body only runs when that enumerator is
        // iterated.
        return AccessTools.Method(typeof(CombatPhaseManager), "SlotAttackSlot");
    }

    /// <summary>
    /// A postfix runs before any of the coroutine's code, so it swaps in a wrapper that sets the
    /// context around each step.
    /// </summary>
    public static void Postfix(CardSlot attackingSlot, CardSlot opposingSlot, float waitAfter, ref IEnumerator __result)
    {
        if (__result == null) return;
        // The card is captured when the attack starts, so a later change to the slot does not
        // change which card counts as attacking.
        var attackingCard = attackingSlot != null ? attackingSlot.Card : null;
        __result = WrapAttack(__result, attackingCard, opposingSlot);
    }

    private static IEnumerator WrapAttack(IEnumerator original, PlayableCard attackingCard, CardSlot opposingSlot)
    {
        try
        {
            while (true)
            {
                // The context is set per step, not once, so other code running between yields
                // reads Attack without the override.
                SweepAttackContext.Set(attackingCard, opposingSlot);
                bool moved;
                object current;
                try
                {
                    moved = original.MoveNext();
                    current = moved ? original.Current : null;
                }
                finally
                {
                    SweepAttackContext.Clear();
                }
                if (!moved) break;
                // The value is yielded after Clear, so anything the caller runs for it before the
                // next step sees no attacker.
                yield return current;
            }
        }
        finally
        {
            // This also runs if the caller disposes the enumerator before it finishes.
            SweepAttackContext.Clear();
        }
    }
}

[HarmonyPatch]
public static class SweepAttackValuePatch
{
    private static MethodBase TargetMethod()
    {
        return AccessTools.PropertyGetter(typeof(PlayableCard), "Attack");
    }

    public static void Postfix(PlayableCard __instance, ref int __result)
    {
        // For example, a Sweep card with 3 power reads as 1 during any step that hits a living
        // card.
        if (SweepAttackContext.ShouldUseOneAttack(__instance))
            __result = 1;
    }
}

// Allows Sweep to target multiple slots
[HarmonyPatch(typeof(PlayableCard), "GetOpposingSlots")]
public static class SweepTargetPatch
{
    public static void Postfix(PlayableCard __instance, ref List<CardSlot> __result)
    {
        if (__instance == null)
            return;

        if (!__instance.HasAbility(SweepAPI.ability.Id))
            return;

        var board = Singleton<BoardManager>.Instance;
        if (board == null)
            return;

        // Mirror the original slot selection but only return slots that still have a playable target.
        var enemySlots = __instance.OpponentCard ? board.PlayerSlotsCopy : board.OpponentSlotsCopy;

        var targets = new List<CardSlot>();
        foreach (var slot in enemySlots)
        {
            if (slot == null || slot.Card == null)
                continue;

            if (slot.Card.Dead)
                continue;

            targets.Add(slot);
        }

        // When no living enemy card remains, the original slot list is left unchanged.
        if (targets.Count > 0)
            __result = targets;
    }
}

// Forces all damage dealt by a Sweep card to be 1
[HarmonyPatch(typeof(PlayableCard), "TakeDamage")]
public static class SweepDamagePatch
{
    public static void Prefix(PlayableCard __instance, ref int damage, PlayableCard attacker)
    {
        // Damage that has no attacker passes through unchanged.
        if (attacker == null)
            return;

        // This applies to any damage call naming a Sweep card as attacker, so 4 damage becomes 1.
        if (attacker.HasAbility(SweepAPI.ability.Id))
            damage = 1;
    }
}
