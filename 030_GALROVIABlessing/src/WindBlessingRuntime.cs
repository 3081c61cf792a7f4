/*
 * Set of cards currently carrying Wind, read by the HasAbility patch and cleared per card by the
 * upkeep patch or Wind's Remove. Null cards are ignored and report no Wind.
 */
using DiskCardGame;
using System.Collections.Generic;

namespace GALROVIA.Blessing
{
    public static class WindBlessingRuntime
    {
        private static readonly HashSet<PlayableCard> WindCards =
            new HashSet<PlayableCard>();

        public static void Add(PlayableCard card)
        {
            if (card == null) return;

            // A HashSet, so adding the same card twice keeps one entry.
            WindCards.Add(card);
        }

        public static void Remove(PlayableCard card)
        {
            if (card == null) return;

            WindCards.Remove(card);
        }

        public static bool HasWind(PlayableCard card)
        {
            if (card == null) return false;
            return WindCards.Contains(card);
        }

        public static void RemoveDeadCards()
        {
            WindCards.RemoveWhere(card =>
                card == null || card.Dead
            );
        }

        public static void Clear()
        {
            WindCards.Clear();
        }
    }
}
