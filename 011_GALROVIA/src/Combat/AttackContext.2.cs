/*
 * Holds the state of one multi-strike attack chain in static fields: the chaining card, its
 * original slot, how many strikes remain and which strike is next. DynamicAttackPatch calls Start,
 * loops while HasRemaining, calls Consume after each strike and calls Clear at the end. Because
 * everything is static, only one chain is tracked at a time, and a new Start overwrites the
 * previous one. Start and Clear also start or clear LastAttackState in step.
 */
using DiskCardGame;
using UnityEngine;

namespace GALROVIA.Combat
{
    public static class AttackContext
    {
        // 正在执行额外攻击链的卡牌
        public static PlayableCard Card;

        // 本轮原始攻击者
        public static PlayableCard OriginalAttacker;

        // 原始攻击格
        public static CardSlot OriginalSlot;

        // 剩余攻击次数
        public static int Remaining = 0;

        // 当前攻击编号
        public static int AttackIndex = 0;

        /// <summary>
        /// Is and HasRemaining both require this flag, so after Clear every chain check reports
        /// false even if a caller still holds the card.
        /// </summary>
        public static bool Active = false;

        // 开始
        public static void Start(
            PlayableCard card,
            int amount)
        {
            Card = card;
            Remaining = amount;
            AttackIndex = 0;

            Active = true;

            OriginalAttacker = card;

            // With a null card, the original slot becomes null and LastAttackState is cleared
            // rather than started. Active is still set true.
            if (card != null)
            {
                OriginalSlot = card.Slot;

                LastAttackState.Start(
                    card,
                    card.Slot);
            }
            else
            {
                OriginalSlot = null;
                LastAttackState.Clear();
            }
        }

        public static bool Is(
            PlayableCard card)
        {
            // Is is true only for the exact card instance passed to the last Start, and only while
            // the chain is active.
            return Active && Card == card;
        }

        public static bool HasRemaining()
        {
            return Active && Remaining > 0;
        }

        // 消费一次攻击
        public static void Consume()
        {
            // Remaining never drops below zero, but AttackIndex always advances. For example,
            // Start(card, 3) followed by three Consume calls leaves Remaining 0 and AttackIndex 3.
            if (Remaining > 0)
                Remaining--;

            AttackIndex++;
        }

        // 查询本轮原始攻击者
        public static bool TryGetOriginalAttack(
            out PlayableCard attacker,
            out CardSlot slot)
        {
            attacker = OriginalAttacker;
            slot = OriginalSlot;

            // Returns false with both outputs null after Clear, or when Start was given a null
            // card.
            return attacker != null &&
                   slot != null;
        }

        // 清理
        public static void Clear()
        {
            Card = null;
            OriginalAttacker = null;
            OriginalSlot = null;

            Remaining = 0;
            AttackIndex = 0;

            Active = false;

            LastAttackState.Clear();
        }
    }
}
