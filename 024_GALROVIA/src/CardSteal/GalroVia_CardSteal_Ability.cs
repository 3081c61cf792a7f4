/*
 * Registers the Card Steal sigil and, when its player-side bearer kills another card, draws one
 * card from the deck. The response check and the coroutine use the same guards: the bearer is
 * alive, player-owned and the killer of some other card. After the trigger sequence, the coroutine
 * confirms that the 3D draw piles and the deck exist and that the deck is not empty, moves to the
 * default view, then draws.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DiskCardGame;
using InscryptionAPI.Card;
using InscryptionAPI.Helpers;
using UnityEngine;
using System.Reflection;

namespace GALROVIA.CardSteal
{
    public static class CardStealAPI
    {
        public static AbilityManager.FullAbility ability;
        public static Ability CardStealAbility;

        public static void Init()
        {
            var cardStealInfo = ScriptableObject.CreateInstance<AbilityInfo>();
            cardStealInfo.name = "Card Steal";
            cardStealInfo.rulebookName = "Card Steal";
            cardStealInfo.metaCategories = new List<AbilityMetaCategory>
            {
                AbilityMetaCategory.Part1Rulebook,
                AbilityMetaCategory.Part3Rulebook
            };
            cardStealInfo.powerLevel = 3;
            cardStealInfo.opponentUsable = false;
            cardStealInfo.canStack = false;

            var tex = TextureHelper.GetImageAsTexture("GalroVia_CardSteal.png", FilterMode.Point);
            var field = typeof(AbilityInfo).GetField("rulebookDescription",
                BindingFlags.Instance | BindingFlags.NonPublic);
            if (field != null)
            {
                field.SetValue(cardStealInfo, "When [creature] kills another creature, draw a card from your deck.");
            }

            ability = AbilityManager.Add("GALROVIA", cardStealInfo, typeof(CardStealBehaviour), tex);
            CardStealAbility = cardStealInfo.ability;

            // Guarded by Contains so repeated Init calls keep one learned entry.
            if (!ProgressionData.Data.learnedAbilities.Contains(ability.Id))
                ProgressionData.Data.learnedAbilities.Add(ability.Id);
        }
    }

    public class CardStealBehaviour : AbilityBehaviour
    {
        public override Ability Ability => CardStealAPI.ability.Id;

        public override bool RespondsToOtherCardDie(PlayableCard card, CardSlot deathSlot, bool fromCombat, PlayableCard killer)
        {
            if (Card == null || Card.Dead)
                return false;
            if (Card.OpponentCard)
                return false;

            if (card == null || card == Card)
                return false;

            return killer == Card;
        }

        public override IEnumerator OnOtherCardDie(PlayableCard deadCard, CardSlot deathSlot, bool fromCombat, PlayableCard killer)
        {
            if (Card == null || Card.Dead)
                yield break;
            if (Card.OpponentCard)
                yield break;

            if (deadCard == null || killer != Card)
                yield break;

            yield return PreSuccessfulTriggerSequence();

            // Rechecked since the bearer may have died during the trigger sequence.
            if (Card == null || Card.Dead)
                yield break;

            var piles = CardDrawPiles3D.Instance;
            if (piles == null)
                yield break;

            if (piles.Deck == null)
                yield break;

            // These checks run after the trigger sequence, so with an empty or absent deck the
            // trigger still plays, but no card is drawn and the ability is not marked learned.
            if (piles.Deck.CardsInDeck <= 0)
                yield break;

            if (ViewManager.Instance.CurrentView != View.Default)
            {
                yield return new WaitForSeconds(0.2f);
                ViewManager.Instance.SwitchToView(View.Default, false, false);
                yield return new WaitForSeconds(0.2f);
            }

            // Pile.Draw is called only when a pile object exists; the draw from the deck below
            // runs either way.
            if (piles.Pile != null)
            {
                piles.Pile.Draw();
            }

            // The ability is marked learned only after the draw completes.
            yield return piles.DrawCardFromDeck(null, null);
            yield return LearnAbility(0.1f);
        }
    }
}
