/*
 * Gives a card extra attacks: when asked for extra target slots, it adds its own opposing slot
 * once for each Flying card on its side of the board.
 */
using System.Collections.Generic;
using DiskCardGame;
using UnityEngine;
using InscryptionAPI.Card;

namespace GALROVIA.Tempest
{
    public class TempestBehaviour : ExtendedAbilityBehaviour
    {
        public static Ability ability;

        public override Ability Ability => TempestAPI.ability.Id;

        public override bool RespondsToGetOpposingSlots() => true;

        /// <summary>
        /// Returns only the added slots and leaves originalSlots untouched. For example, two Flying
        /// allies give a list holding the opposing slot twice.
        /// </summary>
        public override List<CardSlot> GetOpposingSlots(List<CardSlot> originalSlots, List<CardSlot> otherAddedSlots)
        {
            List<CardSlot> extra = new List<CardSlot>();

            int bonusHits = CountFriendlyAirborne();

            for (int i = 0; i < bonusHits; i++)
            {
                // If OpposingSlot returns null, that hit is skipped.
                CardSlot opposing = Card.OpposingSlot();

                if (opposing != null)
                    extra.Add(opposing);
            }

            return extra;
        }

        private int CountFriendlyAirborne()
        {
            int count = 0;

            // The count includes this card itself if it has Flying.
            foreach (CardSlot slot in BoardManager.Instance.GetSlots(Card.Slot.IsPlayerSlot))
            {
                if (slot.Card != null && HasAirborne(slot.Card))
                {
                    count++;
                }
            }

            return count;
        }

        private bool HasAirborne(PlayableCard card)
        {
            if (card == null)
                return false;

            return card.HasAbility(Ability.Flying);
        }
    }
}
