/*
 * Fills the slot of a dying sigil holder with a card from the player's hand. RespondsToDie fires
 * only while the holder has a slot and the hand holds at least one card with Info. OnDie captures
 * that slot, picks a hand card and plays it there.
 */
using System.Collections;
using System.Collections.Generic;
using DiskCardGame;
using InscryptionAPI.Card;
using UnityEngine;

namespace GALROVIA.Jester
{
    public class ToeBellBehaviour : AbilityBehaviour
    {
        public static Ability ability;

        private const string EXTENDED_PROPERTY = "ToeBell";

        public override Ability Ability => JesterAPI.ToeBellAbility.Id;

        public override bool RespondsToDie(bool wasSacrifice, PlayableCard killer)
        {
            if (Card == null || Card.Slot == null)
                return false;

            PlayerHand hand = Singleton<PlayerHand>.Instance;
            if (hand == null)
                return false;

            foreach (PlayableCard handCard in hand.CardsInHand)
            {
                if (handCard != null && handCard.Info != null)
                    return true;
            }

            return false;
        }

        public override IEnumerator OnDie(bool wasSacrifice, PlayableCard killer)
        {
            CardSlot slot = Card.Slot;
            if (slot == null)
                yield break;

            PlayerHand hand = Singleton<PlayerHand>.Instance;
            if (hand == null)
                yield break;

            PlayableCard selectedCard = null;

            // A hand card whose Info.name equals the holder's ToeBell extended property is
            // preferred, and the first match in hand order wins.
            string cardName = Card.Info.GetExtendedProperty(EXTENDED_PROPERTY);
            if (!string.IsNullOrEmpty(cardName))
            {
                foreach (PlayableCard handCard in hand.CardsInHand)
                {
                    if (handCard != null && handCard.Info != null && handCard.Info.name == cardName)
                    {
                        selectedCard = handCard;
                        break;
                    }
                }
            }

            if (selectedCard == null)
            {
                List<PlayableCard> candidates = new List<PlayableCard>();

                foreach (PlayableCard handCard in hand.CardsInHand)
                {
                    if (handCard != null && handCard.Info != null)
                        candidates.Add(handCard);
                }

                if (candidates.Count == 0)
                    yield break;

                // Otherwise a valid hand card is picked at random. Random.Range with int bounds
                // excludes the upper bound, so with three candidates the index is 0, 1 or 2.
                selectedCard = candidates[Random.Range(0, candidates.Count)];
            }

            yield return PreSuccessfulTriggerSequence();

            // The chosen card is played onto the slot saved at the start of OnDie.
            yield return hand.PlayCardOnSlot(selectedCard, slot);

            yield return LearnAbility(0.5f);
        }
    }
}
