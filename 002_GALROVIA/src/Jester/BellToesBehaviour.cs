/*
 * Sends the sigil holder back to the player's hand after it kills an opposing card in combat, then
 * puts a new card into the slot it left. RespondsToOtherCardDie filters the death event and
 * OnOtherCardDie checks the same conditions again before acting. Both read the triggering flag,
 * which blocks re-entry while the sequence runs. The holder is moved to hand, its collider
 * restored and the card inspected, and only then is the spawned card resolved in the captured
 * slot.
 */
using System.Collections;
using DiskCardGame;
using InscryptionAPI.Card;
using UnityEngine;

namespace GALROVIA.Jester
{
    public class BellToesBehaviour : AbilityBehaviour
    {
        public static Ability ability;

        private const string EXTENDED_PROPERTY = "BellToes";
        private const string DEFAULT_CARD = "Squirrel";

        /// <summary>
        /// Set for the length of OnOtherCardDie and cleared on every exit path, early yield breaks
        /// included, so a later kill can trigger again.
        /// </summary>
        private bool triggering = false;

        public override Ability Ability => JesterAPI.BellToesAbility.Id;

        public override bool RespondsToOtherCardDie(
            PlayableCard card,
            CardSlot deathSlot,
            bool fromCombat,
            PlayableCard killer
        )
        {
            if (triggering || Card == null || !Card.OnBoard || Card.Dead)
                return false;

            if (Card.Slot == null)
                return false;

            if (card == null)
                return false;

            if (!fromCombat)
                return false;

            // Deaths on the holder's own side are ignored; only a card whose OpponentCard flag
            // differs from the holder's counts.
            if (card.OpponentCard == Card.OpponentCard)
                return false;

            // This also rejects a null killer, so the holder must have made the kill itself.
            if (killer != Card)
                return false;

            return true;
        }

        public override IEnumerator OnOtherCardDie(PlayableCard card, CardSlot deathSlot, bool fromCombat, PlayableCard killer)
        {
            // Repeats the response filter so the sequence still stops if the holder has since left
            // the board or died.
            if (triggering || Card == null || !Card.OnBoard || Card.Dead ||
                card == null || !fromCombat || killer != Card ||
                card.OpponentCard == Card.OpponentCard)
            {
                yield break;
            }

            triggering = true;

            PlayableCard cardToReturn = Card;
            // The slot is captured before the holder is removed from it, because the spawned card
            // is resolved into this same slot later.
            CardSlot targetSlot = cardToReturn.Slot;

            if (targetSlot == null)
            {
                triggering = false;
                yield break;
            }

            yield return PreSuccessfulTriggerSequence();

            if (cardToReturn == null)
            {
                triggering = false;
                yield break;
            }

            // The card to spawn is named by the holder's BellToes extended property; a missing or
            // empty value falls back to Squirrel.
            string spawnedCardName = cardToReturn.Info.GetExtendedProperty(EXTENDED_PROPERTY);
            if (string.IsNullOrEmpty(spawnedCardName))
                spawnedCardName = DEFAULT_CARD;

            CardInfo spawnedInfo = CardLoader.GetCardByName(spawnedCardName);
            if (spawnedInfo == null)
            {
                triggering = false;
                yield break;
            }
            spawnedInfo = spawnedInfo.Clone() as CardInfo;
            if (spawnedInfo == null)
            {
                triggering = false;
                yield break;
            }

            PlayerHand hand = Singleton<PlayerHand>.Instance;
            if (hand == null)
            {
                triggering = false;
                yield break;
            }

            // 1. Bell Toes returns to the player's hand.

            Singleton<ViewManager>.Instance.SwitchToView(View.Default, false, false);
            yield return new WaitForSeconds(0.1f);

            // Emptying the slot before the holder goes to hand leaves it free for the spawned card
            // resolved there afterwards.
            if (cardToReturn.Slot != null && cardToReturn.Slot.Card == cardToReturn)
            {
                cardToReturn.Slot.Card = null;
            }

            cardToReturn.Slot = null;

            yield return hand.AddCardToHand(cardToReturn, Vector3.zero);
            yield return new WaitForSeconds(0.1f);

            // If the holder did not end up in the hand, nothing is spawned.
            if (!hand.CardsInHand.Contains(cardToReturn))
            {
                triggering = false;
                yield break;
            }

            RestoreCardCollider(cardToReturn);

            Singleton<ViewManager>.Instance.SwitchToView(View.Hand, false, false);
            yield return new WaitForSeconds(0.25f);

            // Dirty hack to apply the hand card highlight roll effect and card sway effect.
            // The animator rolls it when you hover over it and sways as soon as the hand is open. For some reason the effect is not applied on the return

            if (hand.CardsInHand.Contains(cardToReturn))
            {
                RestoreCardCollider(cardToReturn);
                hand.OnCardInspected(cardToReturn);
            }

            // 2. Spawn and summon the selected card into the sigiled card's former slot.

            PlayableCard spawned = CardSpawner.SpawnPlayableCard(spawnedInfo);
            if (spawned == null)
            {
                triggering = false;
                yield break;
            }

            // The spawned card goes into the holder's former slot before the ability is marked as
            // learned.
            yield return Singleton<BoardManager>.Instance.ResolveCardOnBoard(spawned, targetSlot);

            yield return new WaitForSeconds(0.1f);

            yield return LearnAbility(0.0f);

            triggering = false;
        }

        /// <summary>
        /// Calls SetEnabled(true) when either the 3D or the 2D collider is found disabled. With
        /// both disabled it runs twice, and with neither it does nothing.
        /// </summary>
        private static void RestoreCardCollider(PlayableCard card)
        {
            if (card == null)
                return;

            Collider collider = card.GetComponent<Collider>();
            if (collider != null && !collider.enabled)
            {
                card.SetEnabled(true);
            }

            Collider2D collider2D = card.GetComponent<Collider2D>();
            if (collider2D != null && !collider2D.enabled)
            {
                card.SetEnabled(true);
            }
        }
    }
}
