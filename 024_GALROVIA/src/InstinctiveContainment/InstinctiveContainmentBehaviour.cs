/*
 * Stores up prevented attacks and releases them when the card dies. A Harmony prefix on
 * CombatPhaseManager.SlotAttackSlot cancels each attack by a card that has the sigil and counts it
 * per card. When that card later dies other than by sacrifice, the behaviour takes the stored
 * count and asks CustomAttackResolver for that many attacks from its slot into the opposing slot.
 * While those attacks run, the card sits in a set that lets the prefix pass its attacks through,
 * so they are not blocked and counted again.
 */
using System.Collections;           // IEnumerator（协程返回类型）需要
using UnityEngine;                  // 类型（Coroutine/Sprite/Texture 本体、日志等）以及 Mathf 等需要
using InscryptionAPI.Card;          // ExtendedActivatedAbilityBehaviour（扩展能力行为基类）需要
using DiskCardGame;                 // 游戏卡牌逻辑（PlayableCard/CardSlot/BoardManager/TurnManager）需要
using GALROVIA.Combat;
using HarmonyLib;                   // Harmony（AccessTools）需要
using System;                       // 标准库需要
using System.Collections.Generic;   // 集合类型（如 Dictionary、List 等）需要

namespace GALROVIA.InstinctiveContainment
{
    public class InstinctiveContainmentBehaviour : AbilityBehaviour
    {
        public override Ability Ability => InstinctiveContainmentAPI.ability.Id;

        public override bool RespondsToPreDeathAnimation(bool wasSacrifice)
        {
            // Sacrifices never release the stored attacks, and a card that was never blocked does
            // not respond.
            return !wasSacrifice && InstinctiveContainmentPatch.GetBlockedCount(Card) > 0;
        }

        public override System.Collections.IEnumerator OnPreDeathAnimation(bool wasSacrifice)
        {
            if (Card == null || Card.Slot == null)
            {
                yield break;
            }

            // TakeBlockedCount reads and clears the entry, so the count is spent once. For
            // example, three blocked attacks give three death attacks and leave no entry behind.
            int blockedCount = InstinctiveContainmentPatch.TakeBlockedCount(Card);
            if (blockedCount <= 0)
            {
                yield break;
            }

            yield return PreSuccessfulTriggerSequence();

            CardSlot attackingSlot = Card.Slot;
            if (attackingSlot == null)
            {
                yield break;
            }

            CardSlot targetSlot = attackingSlot.opposingSlot;

            // Marking must come before RequestAttacks; otherwise the prefix would block the
            // released attacks and add them back to the count.
            InstinctiveContainmentPatch.BeginDeathAttacks(Card);
            try
            {
                yield return CustomAttackResolver.RequestAttacks(
                    attackingSlot,
                    targetSlot,
                    blockedCount,
                    true);
            }
            finally
            {
                // The finally removes the mark once the attacks finish or the iterator is
                // disposed, so the set does not keep holding the card.
                InstinctiveContainmentPatch.EndDeathAttacks(Card);
            }
        }
    }

    /// <summary>
    /// With Priority.Last, Harmony runs this prefix after higher-priority prefixes on the same
    /// method.
    /// </summary>
    [HarmonyPatch(typeof(CombatPhaseManager), nameof(CombatPhaseManager.SlotAttackSlot))]
    [HarmonyPriority(Priority.Last)]
    public static class InstinctiveContainmentPatch
    {
        /// <summary>
        /// Per-card count of cancelled attacks, keyed on the card object. An entry exists from the
        /// first blocked attack until TakeBlockedCount removes it.
        /// </summary>
        private static readonly Dictionary<PlayableCard, int> BlockedAttackCounts =
            new Dictionary<PlayableCard, int>();
        /// <summary>
        /// Cards whose death attacks are in progress; the prefix lets their attacks run normally.
        /// </summary>
        private static readonly HashSet<PlayableCard> ActiveDeathAttackers =
            new HashSet<PlayableCard>();

        public static int GetBlockedCount(PlayableCard card)
        {
            if (card == null)
            {
                return 0;
            }

            if (BlockedAttackCounts.TryGetValue(card, out int count))
            {
                return count;
            }

            return 0;
        }

        public static int TakeBlockedCount(PlayableCard card)
        {
            if (card == null)
            {
                return 0;
            }

            int count = GetBlockedCount(card);
            BlockedAttackCounts.Remove(card);
            return count;
        }

        public static void BeginDeathAttacks(PlayableCard card)
        {
            if (card != null)
            {
                ActiveDeathAttackers.Add(card);
            }
        }

        public static void EndDeathAttacks(PlayableCard card)
        {
            if (card != null)
            {
                ActiveDeathAttackers.Remove(card);
            }
        }

        private static bool IsDeathAttack(PlayableCard card)
        {
            return card != null && ActiveDeathAttackers.Contains(card);
        }

        [HarmonyPrefix]
        public static bool SlotAttackSlot(
            CardSlot attackingSlot,
            CardSlot opposingSlot,
            ref System.Collections.IEnumerator __result,
            float waitAfter = 0f)
        {
            // Empty attacking slots fall through to the original method untouched.
            if (attackingSlot == null || attackingSlot.Card == null)
            {
                return true;
            }

            PlayableCard attackerCard = attackingSlot.Card;

            // 这张卡有能力，继续补丁逻辑；
            // 否则直接交还给原版函数。
            if (InstinctiveContainmentAPI.ability == null ||
                !attackerCard.HasAbility(InstinctiveContainmentAPI.ability.Id))
            {
                return true;
            }

            if (IsDeathAttack(attackerCard))
            {
                return true;
            }

            // 不继续执行原版攻击流程，记录被阻止的攻击次数。
            if (!BlockedAttackCounts.ContainsKey(attackerCard))
            {
                BlockedAttackCounts[attackerCard] = 0;
            }

            BlockedAttackCounts[attackerCard]++;

            attackerCard.Anim.StrongNegationEffect();
            // Returning false skips the original SlotAttackSlot. The caller gets an empty
            // enumerator instead, so its yield ends at once and no damage is dealt.
            __result = new object[0].GetEnumerator();
            return false;
        }
    }
}
