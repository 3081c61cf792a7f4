/*
 * A Harmony prefix that replaces CombatPhaseManager.SlotAttackSequence for cards that should
 * strike more than once. The strike count is the number of opposing slots, plus the extra attacks
 * taken from ExtraAttackState, plus one per DeathShield stack when the card has the ArmorStrike
 * sigil. If that total is above one, AttackContext is started and DynamicSequence runs instead of
 * the game's sequence. DynamicSequence re-reads targets before each strike and consumes one attack
 * per loop. Cards with DoubleStrike, and totals of zero or one, keep the original behaviour.
 */
using System.Collections;
using System.Collections.Generic;
using DiskCardGame;
using HarmonyLib;
using GALROVIA.ArmorStrike;
using UnityEngine;
using InscryptionAPI.Card;

namespace GALROVIA.Combat
{
    [HarmonyPatch(
        typeof(CombatPhaseManager),
        "SlotAttackSequence")]
    public static class DynamicAttackPatch
    {
        /// <summary>
        /// Returning true runs the original method. Returning false skips it and uses the iterator
        /// placed in __result.
        /// </summary>
        [HarmonyPrefix]
        public static bool Prefix(
            CombatPhaseManager __instance,
            CardSlot slot,
            ref IEnumerator __result)
        {
            // An empty slot falls through to the original sequence untouched.
            if (slot == null ||
                slot.Card == null)
                return true;

            PlayableCard card =
                slot.Card;

            // 本身是 2.0 生物：原版流程
            if (card.HasAbility(
                    Ability.DoubleStrike))
                return true;

            // 当前不是扩展攻击链
            if (!AttackContext.Is(card))
            {
                // This block runs only when no chain is active for this card. A re-entrant call
                // during an active chain skips the recount and goes straight to DynamicSequence.
                List<CardSlot> targets =
                    card.GetOpposingSlots();

                int targetCount = 0;

                if (targets != null)
                    targetCount = targets.Count;

                // TakeForAttack zeroes the card's Temporary extras here. They are spent even when
                // the total later turns out to be one or less and the original sequence runs.
                int additionalAttacks =
                    ExtraAttackState
                        .TakeForAttack(card);

                if (card.HasAbility(ArmorStrikeAPI.ArmorStrikeAbility))
                {
                    // Adds an extra attack for each layer of Armor (DeathShield stack), but only when
                    // the card has the ArmorStrike sigil.
                    int armorStrikeStacks = card.GetAbilityStacks(Ability.DeathShield);
                    if (armorStrikeStacks > 0)
                    {
                        additionalAttacks += armorStrikeStacks;
                    }
                }

                // Example: two opposing slots, one stored extra attack and ArmorStrike with two
                // DeathShield stacks give 2 + 1 + 2 = 5 strikes.
                int totalAttacks =
                    targetCount +
                    additionalAttacks;

                // 0~1 次：原版逻辑
                if (totalAttacks <= 1)
                    return true;

                // Remaining is set to the total. Each loop pass in DynamicSequence, including
                // skipped null targets, lowers it by one.
                AttackContext.Start(
                    card,
                    totalAttacks);
            }

            __result =
                DynamicSequence(
                    __instance,
                    slot);

            return false;
        }

        // 动态循环链
        private static IEnumerator DynamicSequence(
            CombatPhaseManager manager,
            CardSlot slot)
        {
            // The card is captured once. If it dies or leaves its slot mid-chain, the loop ends
            // early, and any unused strikes are dropped when Clear runs.
            PlayableCard card = slot.Card;

            // Switches to the board's combat view and locks the camera before the strikes play.
            Singleton<ViewManager>
                .Instance
                .SwitchToView(
                    Singleton<BoardManager>
                        .Instance
                        .CombatView,
                    false,
                    false);

            Singleton<ViewManager>
                .Instance
                .Controller
                .LockState =
                ViewLockState.Locked;

            while (
                AttackContext.HasRemaining())
            {
                // 动态重查目标
                if (card == null ||
                    card.Dead ||
                    card.Slot == null)
                    break;

                // Targets are fetched again on every pass, because earlier strikes can change what
                // GetOpposingSlots returns.
                List<CardSlot> targets =
                    card.GetOpposingSlots();

                if (targets == null ||
                    targets.Count == 0)
                    break;

                // The index is clamped to the last target. With two targets and five strikes, the
                // slots hit are 0, 1, 1, 1, 1.
                int index =
                    Mathf.Min(
                        AttackContext.AttackIndex,
                        targets.Count - 1);

                CardSlot target =
                    targets[index];

                // A null target still consumes an attack, so the loop always moves toward its end.
                if (target == null)
                {
                    AttackContext.Consume();
                    continue;
                }

                // 原版执行一次攻击
                yield return manager
                    .SlotAttackSlot(
                        card.Slot,
                        target,
                        targets.Count > 1
                            ? 0.1f
                            : 0f);

                // 消费
                AttackContext.Consume();
            }

            // Clearing here lets the card's next SlotAttackSequence be counted afresh instead of
            // being treated as part of this chain.
            AttackContext.Clear();

            Singleton<ViewManager>
                .Instance
                .Controller
                .LockState =
                ViewLockState.Locked;
        }
    }
}
