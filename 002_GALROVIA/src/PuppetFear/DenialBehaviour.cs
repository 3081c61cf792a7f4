/*
 * Gives a card an on-play effect that spawns a puppet into the empty slot across from it and binds
 * the puppet to the card. After switching to the board view and a short wait, an occupied opposing
 * slot cancels the effect with a negation animation. The puppet's card name comes from the card's
 * Puppeteer extended property, defaulting to GALROVIA_PUPPET. A clone of that CardInfo is spawned,
 * bound through PuppetHelper.Bind, then resolved into the opposing slot.
 */
using DiskCardGame;
using InscryptionAPI.Card;
using System.Collections;
using UnityEngine;

namespace GALROVIA.PuppetFear
{
    public class DenialBehaviour : ExtendedAbilityBehaviour
    {
        private const string EXTENDED_PROPERTY = "Puppeteer";
        private const string DEFAULT_CARD = "GALROVIA_PUPPET";

        public override Ability Ability
        {
            get
            {
                return DenialAPI.ability.Id;
            }
        }

        public override bool RespondsToResolveOnBoard()
        {
            return true;
        }

        public override IEnumerator OnResolveOnBoard()
        {
            Singleton<ViewManager>.Instance
                .SwitchToView(View.Board, false, false);

            yield return new WaitForSeconds(0.1f);

            if (Card == null)
                yield break;

            CardSlot targetSlot = Card.Slot.opposingSlot;

            if (targetSlot == null)
                yield break;

            if (targetSlot.Card != null)
            {
                Card.Anim.StrongNegationEffect();
                yield break;
            }

            // This runs only once the slot is known to be free, so a blocked attempt never shows
            // the trigger sequence.
            yield return PreSuccessfulTriggerSequence();

            string cardName =
                Card.Info.GetExtendedProperty(EXTENDED_PROPERTY);

            if (string.IsNullOrEmpty(cardName))
            {
                cardName = DEFAULT_CARD;
            }

            CardInfo puppetInfo = CardLoader.GetCardByName(cardName);

            if (puppetInfo == null)
                yield break;

            puppetInfo = puppetInfo.Clone() as CardInfo;

            if (puppetInfo == null)
                yield break;

            PlayableCard puppet =
                CardSpawner.SpawnPlayableCard(puppetInfo);

            if (puppet == null)
                yield break;

            // Binding comes before ResolveCardOnBoard, so the link to the owner already exists
            // when the puppet lands.
            GALROVIA.Puppet.PuppetHelper.Bind(Card, puppet);

            yield return Singleton<BoardManager>.Instance
                .ResolveCardOnBoard(
                    puppet,
                    targetSlot,
                    0.15f,
                    null,
                    true
                );

            yield return LearnAbility(0f);
        }
    }
}
