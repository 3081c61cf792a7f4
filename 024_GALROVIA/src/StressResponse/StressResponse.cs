/*
 * Registers Stress Response and defines its behaviour. When an ally of this card dies in combat,
 * the card is lifted out of its slot, added to the player's hand, given working colliders again
 * and inspected there. Two pieces of per-instance state link the response check and the handler: a
 * set of deaths already handled and a flag that covers the whole return sequence. The handler
 * repeats the checks because board state can change between the check and the run, and again
 * across each yield.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using InscryptionAPI.Card;
using InscryptionAPI.Helpers;
using DiskCardGame;
using UnityEngine;

namespace GALROVIA.StressResponse
{
    public static class StressResponseAPI
    {
        public static AbilityManager.FullAbility ability;
        public static Ability StressResponseAbility;

        public static void Init()
        {
            AbilityInfo info = ScriptableObject.CreateInstance<AbilityInfo>();
            info.name = "Stress Response";
            info.rulebookName = "Stress Response";
            info.metaCategories = new List<AbilityMetaCategory> { AbilityMetaCategory.Part1Rulebook };
            info.powerLevel = -2;
            info.opponentUsable = false;
            info.canStack = false;

            Texture icon = TextureHelper.GetImageAsTexture("GalroVia_StressResponse.png");
            FieldInfo fi = typeof(AbilityInfo).GetField("rulebookDescription", BindingFlags.NonPublic | BindingFlags.Instance);
            if (fi != null)
                fi.SetValue(info, "When an ally dies, [creature] returns to your hand.");

            ability = AbilityManager.Add("GALROVIA", info, typeof(StressResponseBehaviour), icon);
            StressResponseAbility = info.ability;
        }
    }

    public class StressResponseBehaviour : AbilityBehaviour
    {
        public override Ability Ability => StressResponseAPI.ability.Id;

        /// <summary>
        /// Holds each dying card whose death was taken up. Entries are never removed, so a given
        /// card's death can start this behaviour's handler at most once.
        /// </summary>
        private readonly HashSet<PlayableCard> processedDeathCards = new HashSet<PlayableCard>();
        /// <summary>
        /// Set for the whole return sequence so that ally deaths during its yields are refused.
        /// Every exit after it is set, including the normal end, clears it again.
        /// </summary>
        private bool returningToHand = false;

        /// <summary>
        /// Requires that this card is alive and in a slot, and that the dead card is another card
        /// on the same side that died in combat. It also requires that this death is not yet
        /// handled and that no return is in progress.
        /// </summary>
        public override bool RespondsToOtherCardDie(PlayableCard card, CardSlot deathSlot, bool fromCombat, PlayableCard killer)
        {
            if (Card == null || Card.Dead || !Card.OnBoard || Card.Slot == null)
            {
                return false;
            }

            if (card == null || card == Card)
            {
                return false;
            }

            if (!fromCombat)
            {
                return false;
            }

            if (card.OpponentCard != Card.OpponentCard)
            {
                return false;
            }

            if (processedDeathCards.Contains(card))
            {
                return false;
            }

            if (returningToHand)
            {
                return false;
            }

            return true;
        }

        public override IEnumerator OnOtherCardDie(PlayableCard card, CardSlot deathSlot, bool fromCombat, PlayableCard killer)
        {
            if (Card == null || Card.Dead || !Card.OnBoard || card == null || card == Card)
            {
                yield break;
            }

            if (!fromCombat)
            {
                yield break;
            }

            if (card.OpponentCard != Card.OpponentCard)
            {
                yield break;
            }
            // Add both tests for the card and records it. This happens before the re-entry check
            // below, so the card is marked even when that check ends the run.
            if (!processedDeathCards.Add(card))
            {
                yield break;
            }
            if (returningToHand)
            {
                yield break;
            }
            returningToHand = true;

            yield return PreSuccessfulTriggerSequence();

            // The trigger sequence yields, so the card may have died or left its slot in the
            // meantime.
            if (Card == null || Card.Dead || !Card.OnBoard || Card.Slot == null)
            {
                returningToHand = false;
                yield break;
            }

            PlayableCard cardToReturn = Card;

            ViewManager.Instance.SwitchToView(View.Default, false, false);
            yield return new WaitForSeconds(0.1f);

            PlayerHand hand = PlayerHand.Instance;
            if (hand == null)
            {
                returningToHand = false;
                yield break;
            }

            // The slot is emptied only if it still points at this card. Then the card's own slot
            // link is cleared, so the board no longer holds it when it goes to the hand.
            CardSlot oldSlot = cardToReturn.Slot;
            if (oldSlot != null && oldSlot.Card == cardToReturn)
            {
                oldSlot.Card = null;
            }

            cardToReturn.Slot = null;

            yield return hand.AddCardToHand(cardToReturn, Vector3.zero, 0.25f);

            yield return new WaitForSeconds(0.1f);

            // If the hand did not take the card, the sequence ends without enabling or inspecting
            // it.
            if (!hand.CardsInHand.Contains(cardToReturn))
            {
                returningToHand = false;
                yield break;
            }

            // SetEnabled(true) is called when either a 3D or a 2D collider on the card is found
            // disabled.
            Collider cardCollider = cardToReturn.GetComponent<Collider>();
            if (cardCollider != null && !cardCollider.enabled)
            {
                cardToReturn.SetEnabled(true);
            }

            Collider2D cardCollider2D = cardToReturn.GetComponent<Collider2D>();
            if (cardCollider2D != null && !cardCollider2D.enabled)
            {
                cardToReturn.SetEnabled(true);
            }

            // After switching to the hand view and waiting one frame, the collider check is
            // repeated. The card is inspected only if it is still in the hand.
            ViewManager.Instance.SwitchToView(View.Hand, false, false);
            yield return null;

            if (hand.CardsInHand.Contains(cardToReturn))
            {
                if (cardCollider != null && !cardCollider.enabled)
                {
                    cardToReturn.SetEnabled(true);
                }
                if (cardCollider2D != null && !cardCollider2D.enabled)
                {
                    cardToReturn.SetEnabled(true);
                }

                hand.OnCardInspected(cardToReturn);
            }

            yield return LearnAbility(0f);

            returningToHand = false;
        }
    }
}
