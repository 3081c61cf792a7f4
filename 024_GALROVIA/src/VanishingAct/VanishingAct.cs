/*
 * Registers Vanishing Act, marks it learned in progression data and defines a Strafe subclass that
 * replaces the movement step. DoStrafe picks a direction and reverses it at an edge. It kills any
 * card in the target slot, with this card as killer, then moves there. If a kill led to a
 * completed move, it draws one card from the deck. The Strafe base class decides when DoStrafe
 * runs.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using InscryptionAPI.Card;
using InscryptionAPI.Helpers;
using DiskCardGame;
using UnityEngine;

namespace GALROVIA.VanishingAct
{
    public static class VanishingActAPI
    {
        public static AbilityManager.FullAbility ability;
        public static Ability VanishingActAbility;

        public static void Init()
        {
            AbilityInfo info = ScriptableObject.CreateInstance<AbilityInfo>();
            info.name = "Vanishing Act";
            info.rulebookName = "Vanishing Act";
            info.metaCategories = new List<AbilityMetaCategory> { AbilityMetaCategory.Part1Rulebook, AbilityMetaCategory.Part1Modular };
            info.powerLevel = 3;
            info.opponentUsable = false;
            info.canStack = false;

            Texture icon = TextureHelper.GetImageAsTexture("GalroVia_VanishingAct.png");
            FieldInfo fi = typeof(AbilityInfo).GetField("rulebookDescription", BindingFlags.NonPublic | BindingFlags.Instance);
            if (fi != null)
                fi.SetValue(info, "At the end of the turn, [creature] moves once, kills any card it encounters, and draws a card.");

            ability = AbilityManager.Add("GALROVIA", info, typeof(VanishingActBehaviour), icon);
            VanishingActAbility = info.ability;

            // Added to the learned list at Init only when absent, so repeated Init calls add no
            // duplicates.
            if (!ProgressionData.Data.learnedAbilities.Contains(ability.Id))
                ProgressionData.Data.learnedAbilities.Add(ability.Id);
        }
    }

    public class VanishingActBehaviour : Strafe
    {
        public override Ability Ability => VanishingActAPI.ability.Id;

        protected override IEnumerator DoStrafe(CardSlot toLeft, CardSlot toRight)
        {
            if (Card == null || Card.Dead || !Card.OnBoard) yield break;

            // movingLeft is Strafe state that persists between moves, and a blocked direction
            // flips it. Example: moving left with toLeft null and toRight present switches to
            // right. If both are null, movingLeft ends up true and targetSlot is null.
            bool leftAvailable = toLeft != null;
            bool rightAvailable = toRight != null;
            if (movingLeft && !leftAvailable)
            {
                movingLeft = false;
            }
            if (!movingLeft && !rightAvailable)
            {
                movingLeft = true;
            }

            CardSlot targetSlot = movingLeft ? toLeft : toRight;
            // With no slot on either side, only a negation effect plays; the card does not move
            // and the ability is not marked learned.
            if (targetSlot == null)
            {
                Card.Anim.StrongNegationEffect();
                yield return new WaitForSeconds(0.15f);
                yield break;
            }

            bool killedTarget = false;
            PlayableCard targetCard = targetSlot.Card;

            // If the occupant is this card, already dead or off the board, the act stops. After
            // the kill, the move goes ahead only if this card is still alive on the board and the
            // slot is empty again.
            if (targetCard != null)
            {
                if (targetCard == Card || targetCard.Dead || !targetCard.OnBoard)
                    yield break;

                yield return targetCard.Die(false, Card, true);
                yield return new WaitForSeconds(0.25f);

                if (Card == null || Card.Dead || !Card.OnBoard) yield break;
                if (targetSlot.Card != null) yield break;

                killedTarget = true;
            }

            yield return MoveToSlot(targetSlot, true);

            if (Card == null || Card.Dead || !Card.OnBoard) yield break;

            // A card is drawn only when a kill was followed by a completed move.
            if (killedTarget)
            {
                yield return DrawOneCard();
            }

            yield return PreSuccessfulTriggerSequence();
            yield return LearnAbility(0f);
        }

        /// <summary>
        /// Returns without drawing when the pile manager or its deck is missing, or the deck is
        /// empty. Otherwise it calls the pile's Draw when a Pile exists, then draws from the deck.
        /// </summary>
        private IEnumerator DrawOneCard()
        {
            CardDrawPiles3D piles = CardDrawPiles3D.Instance;
            if (piles == null || piles.Deck == null || piles.Deck.CardsInDeck <= 0)
            {
                yield break;
            }

            if (piles.Pile != null)
            {
                piles.Pile.Draw();
            }

            yield return piles.DrawCardFromDeck();
        }
    }
}
