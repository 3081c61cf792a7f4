/*
 * Keeps per-card extra attack counts in a static dictionary keyed by PlayableCard instance, split
 * into Temporary and Stored amounts. AddTemporary and AddStored only increase these counts, and
 * they double the increase when WolfAndJackalAttackPatch.HasWolf is true for the card.
 * TakeForAttack, which DynamicAttackPatch calls, returns the sum and zeroes only Temporary, so
 * Stored carries over to later attacks.
 */
using System.Collections.Generic;
using DiskCardGame;
using GALROVIA.WolfJackal;
using UnityEngine;

namespace GALROVIA.Combat
{
    /// <summary>
    /// A mutable holder; Get hands out the same instance for a card, so changes to it persist
    /// between calls.
    /// </summary>
    public class CardExtraAttackData
    {
        // 当前回合临时攻击
        public int Temporary = 0;

        // Sniper 累积攻击
        public int Stored = 0;
    }

    public static class ExtraAttackState
    {
        /// <summary>
        /// Entries are created lazily by Get, one per card instance.
        /// </summary>
        private static Dictionary<
            PlayableCard,
            CardExtraAttackData> data =
            new Dictionary<
                PlayableCard,
                CardExtraAttackData>();

        // 防止递归翻倍
        private static bool wolfProcessing = false;

        /// <summary>
        /// Any lookup of a non-null card adds an entry if missing, so even GetTotal creates one. A
        /// null card yields null, and callers treat that as no extras.
        /// </summary>
        private static CardExtraAttackData Get(
            PlayableCard card)
        {
            if (card == null)
                return null;

            if (!data.ContainsKey(card))
                data[card] =
                    new CardExtraAttackData();

            return data[card];
        }

        // 增加临时攻击
        public static void AddTemporary(
            PlayableCard card,
            int amount)
        {
            CardExtraAttackData extra =
                Get(card);

            // Zero or negative amounts are ignored, so these methods can never lower a count.
            if (extra == null ||
                amount <= 0)
                return;

            extra.Temporary += amount;

            // Wolf 翻倍
            if (!wolfProcessing &&
                WolfAndJackalAttackPatch
                    .HasWolf(card))
            {
                wolfProcessing = true;

                try
                {
                    extra.Temporary += amount;
                }
                finally
                {
                    wolfProcessing = false;
                }
            }
        }

        // 增加累积攻击
        public static void AddStored(
            PlayableCard card,
            int amount)
        {
            CardExtraAttackData extra =
                Get(card);

            if (extra == null ||
                amount <= 0)
                return;

            // Stored follows the same rules as Temporary, including the wolf doubling, but
            // TakeForAttack does not reset it.
            extra.Stored += amount;

            // Wolf 翻倍
            if (!wolfProcessing &&
                WolfAndJackalAttackPatch
                    .HasWolf(card))
            {
                wolfProcessing = true;

                try
                {
                    extra.Stored += amount;
                }
                finally
                {
                    wolfProcessing = false;
                }
            }
        }

        // 取出攻击数据并清空临时攻击
        public static int TakeForAttack(
            PlayableCard card)
        {
            CardExtraAttackData extra =
                Get(card);

            if (extra == null)
                return 0;

            // Example: with Temporary 2 and Stored 3 this returns 5 and leaves Temporary 0, so the
            // next call returns 3.
            int total =
                extra.Temporary +
                extra.Stored;

            extra.Temporary = 0;

            return total;
        }

        // 查询总额外攻击
        public static int GetTotal(
            PlayableCard card)
        {
            CardExtraAttackData extra =
                Get(card);

            if (extra == null)
                return 0;

            // Unlike TakeForAttack, GetTotal only reads the counts and resets nothing.
            return extra.Temporary +
                   extra.Stored;
        }
    }
}
