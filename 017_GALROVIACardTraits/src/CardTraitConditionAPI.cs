/*
 * Maps each trait to one card name that must sit next to a card for that trait to count.
 * Registering again for the same trait replaces the earlier name.
 */
using System.Collections.Generic;
using DiskCardGame;

namespace GALROVIA.CardTraits
{
    public static class CardTraitConditionAPI
    {
        private static Dictionary<string, string> RequiredAdjacent
            = new Dictionary<string, string>();



        public static void RegisterAdjacentRequirement(
            string trait,
            string cardName)
        {
            RequiredAdjacent[trait] = cardName;
        }



        /// <summary>
        /// Traits with no registered name always pass. Otherwise the result is true only when some
        /// adjacent slot holds a card whose Info.name equals the registered name exactly.
        /// </summary>
        public static bool CheckAdjacentRequirement(
            PlayableCard card,
            string trait)
        {
            if (!RequiredAdjacent.ContainsKey(trait))
                return true;

            string required =
                RequiredAdjacent[trait];

            List<CardSlot> slots =
                Singleton<BoardManager>
                .Instance
                .GetAdjacentSlots(card.Slot);

            foreach (CardSlot slot in slots)
            {
                if (slot.Card != null &&
                    slot.Card.Info.name == required)
                {
                    return true;
                }
            }

            return false;
        }
    }
}
