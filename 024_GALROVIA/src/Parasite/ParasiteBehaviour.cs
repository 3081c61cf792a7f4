/*
 * Makes a card put another card into the player's hand each time it takes damage. OnTakeDamage
 * reads the new card's name from the "Parasite" extended property, falling back to GALROVIA_WORM.
 * It clones that card, adds the mods that GetNonDefaultModsFromSelf returns, switches to the
 * default view and spawns the clone to the hand. Then it re-enables any hand card whose collider
 * is switched off, calls OnCardInspected on each hand card and plays the learn sequence. The
 * triggering flag blocks a second run while one is in progress.
 */
using DiskCardGame;
using InscryptionAPI.Card;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace GALROVIA.Parasite
{
    public class ParasiteBehaviour : AbilityBehaviour
    {
        public override Ability Ability
        {
            get { return ParasiteAPI.ability.Id; }
        }

        private const string EXTENDED_PROPERTY = "Parasite";
        private const string DEFAULT_CARD = "GALROVIA_WORM";
        /// <summary>
        /// Per-instance guard set while OnTakeDamage runs; the responder and the coroutine both
        /// check it, so damage that arrives mid-sequence spawns nothing extra.
        /// </summary>
        private bool triggering;

        public override bool RespondsToTakeDamage(PlayableCard source)
        {
            // Responds to damage from any source, including a null source.
            return !triggering && Card != null && !Card.Dead && Card.OnBoard;
        }

        public override IEnumerator OnTakeDamage(PlayableCard source)
        {
            if (triggering || Card == null || Card.Dead || !Card.OnBoard)
                yield break;

            triggering = true;
            // The finally resets triggering on every exit, including each early yield break below.
            try
            {
                yield return PreSuccessfulTriggerSequence();

                // Checked again after the trigger sequence, since the card can have died or left
                // the board during it.
                if (Card == null || Card.Dead || !Card.OnBoard || Card.Info == null)
                    yield break;

                string spawnedCardName = Card.Info.GetExtendedProperty(EXTENDED_PROPERTY);
                // An empty property value is treated the same as a missing one.
                if (string.IsNullOrEmpty(spawnedCardName))
                    spawnedCardName = DEFAULT_CARD;

                CardInfo spawnedInfo = CardLoader.GetCardByName(spawnedCardName);
                if (spawnedInfo == null)
                {
                    Debug.LogError("[Parasite] 找不到生成卡牌：" + spawnedCardName);
                    yield break;
                }

                // The mods are added to this clone, not to the CardInfo that GetCardByName
                // returned.
                spawnedInfo = spawnedInfo.Clone() as CardInfo;
                if (spawnedInfo == null)
                    yield break;
                if (spawnedInfo.Mods == null)
                    spawnedInfo.Mods = new List<CardModificationInfo>();
                spawnedInfo.Mods.AddRange(GetNonDefaultModsFromSelf(Ability));

                ViewManager viewManager = Singleton<ViewManager>.Instance;
                if (viewManager != null)
                {
                    viewManager.SwitchToView(View.Default, false, false);
                    yield return new WaitForSeconds(0.1f);
                }

                // 生成到手牌
                PlayerHand hand = Singleton<PlayerHand>.Instance;
                if (hand == null)
                    yield break;

                // The prepared clone is what gets spawned, so the copied mods travel with the new
                // hand card.
                yield return Singleton<CardSpawner>.Instance.SpawnCardToHand(spawnedInfo, null, 0.25f);
                yield return new WaitForSeconds(0.1f);

                // 恢复手牌交互
                if (hand != null && hand.CardsInHand != null)
                {
                    // Loops over a copy of CardsInHand and rechecks membership, in case the hand
                    // changes during the loop.
                    List<PlayableCard> cards = new List<PlayableCard>(hand.CardsInHand);
                    foreach (PlayableCard handCard in cards)
                    {
                        if (handCard == null || !hand.CardsInHand.Contains(handCard))
                            continue;

                        Collider cardCollider = handCard.GetComponent<Collider>();
                        Collider2D cardCollider2D = handCard.GetComponent<Collider2D>();
                        // Only cards whose 3D or 2D collider is switched off are re-enabled; cards
                        // without either collider are left as they are.
                        if ((cardCollider != null && !cardCollider.enabled)
                            || (cardCollider2D != null && !cardCollider2D.enabled))
                        {
                            handCard.SetEnabled(true);
                        }
                        hand.OnCardInspected(handCard);
                    }
                }

                yield return LearnAbility(0f);
            }
            finally
            {
                triggering = false;
            }
        }
    }
}
