/*
 * Records which blessing types each card holds, keyed by card instance, as bookkeeping only: none
 * of these methods calls an effect's Apply or Remove. Null cards are ignored or report false.
 */
using DiskCardGame;
using System.Collections.Generic;

namespace GALROVIA.Blessing
{
    public static class BlessingManager
    {
        private static readonly Dictionary<PlayableCard, List<BlessingType>> Blessings =
            new Dictionary<PlayableCard, List<BlessingType>>();

        public static void AddBlessing(PlayableCard card, BlessingType type)
        {
            if (card == null) return;

            if (!Blessings.ContainsKey(card))
            {
                Blessings.Add(card, new List<BlessingType>());
            }

            // Repeat adds are dropped, so adding Wind twice leaves one entry.
            if (!Blessings[card].Contains(type))
            {
                Blessings[card].Add(type);
            }
        }

        public static bool HasBlessing(PlayableCard card, BlessingType type)
        {
            if (card == null) return false;
            if (!Blessings.ContainsKey(card)) return false;
            return Blessings[card].Contains(type);
        }

        public static void RemoveBlessing(PlayableCard card, BlessingType type)
        {
            if (card == null) return;
            if (!Blessings.ContainsKey(card)) return;

            // The card keeps its entry even when its list becomes empty; only ClearCard or
            // ClearAll drops it.
            Blessings[card].Remove(type);
        }

        public static void ClearCard(PlayableCard card)
        {
            if (card == null) return;
            Blessings.Remove(card);
        }

        public static void ClearAll()
        {
            Blessings.Clear();
        }
    }
}
