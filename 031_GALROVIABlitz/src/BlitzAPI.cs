/*
 * Registers a custom Blitz ability with the Inscryption API and defines how it behaves in battle.
 * Init builds the ability's info, sets its rulebook text and stores the registration result in a
 * static field. BlitzBehaviour.Ability reads that field's Id, so Init must run before any card
 * with the ability is used. When this card's own slot is targeted and a neighbouring slot is
 * empty, the behaviour deals 1 damage to the card opposite and then moves into that empty slot.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using DiskCardGame;
using HarmonyLib;
using InscryptionAPI.Card;
using InscryptionAPI.Helpers;
using UnityEngine;

namespace GALROVIA.Blitz
{
    /// <summary>Blitz: when attacked, counterattack once and move.</summary>
    public static class BlitzAPI
    {
        /// <summary>
        /// Set only by Init, so it is null until Init has run.
        /// </summary>
        public static AbilityManager.FullAbility ability;

        public static void Init()
        {
            AbilityInfo info = ScriptableObject.CreateInstance<AbilityInfo>();
            info.name = "Blitz";
            info.rulebookName = "Blitz";
            info.metaCategories = new List<AbilityMetaCategory>
            {
                AbilityMetaCategory.Part1Rulebook,
                AbilityMetaCategory.Part1Modular,
            };
            info.powerLevel = 4;
            info.opponentUsable = true;
            info.canStack = false;

            Texture tex = TextureHelper.GetImageAsTexture("GALROVIA_Blitz.png", FilterMode.Point);

            // The description is written to a non-public field through reflection; if the field is
            // not found, registration still goes ahead without it.
            FieldInfo f = typeof(AbilityInfo).GetField("rulebookDescription", BindingFlags.Instance | BindingFlags.NonPublic);
            if (f != null)
                f.SetValue(info, "When [creature] is about to be attacked, it counterattacks once and moves.");

            ability = AbilityManager.Add("GALROVIA", info, typeof(BlitzBehaviour), tex);
        }
    }

    public class BlitzBehaviour : AbilityBehaviour
    {
        public override Ability Ability => BlitzAPI.ability.Id;

        /// <summary>
        /// Triggers only for attacks on this card's own slot, and only when at least one
        /// neighbouring slot exists and is empty.
        /// </summary>
        public override bool RespondsToSlotTargetedForAttack(CardSlot slot, PlayableCard attacker)
        {
            if (Card == null || Card.Dead || Card.Slot == null)
                return false;
            if (slot != Card.Slot)
                return false;
            BoardManager board = Singleton<BoardManager>.Instance;
            if (board == null)
                return false;
            CardSlot left = board.GetAdjacent(Card.Slot, true);
            CardSlot right = board.GetAdjacent(Card.Slot, false);
            return (right != null && right.Card == null) || (left != null && left.Card == null);
        }

        public override IEnumerator OnSlotTargetedForAttack(CardSlot slot, PlayableCard attacker)
        {
            yield return PreSuccessfulTriggerSequence();
            // These checks repeat those in RespondsToSlotTargetedForAttack, because board state
            // can change while the trigger sequence yields.
            if (Card == null || Card.Dead || Card.Slot == null)
                yield break;
            if (slot != Card.Slot)
                yield break;

            BoardManager board = Singleton<BoardManager>.Instance;
            if (board == null)
                yield break;

            CardSlot left = board.GetAdjacent(Card.Slot, true);
            CardSlot right = board.GetAdjacent(Card.Slot, false);
            CardSlot target = null;
            // The right slot wins: with both neighbours empty, the card moves right.
            if (right != null && right.Card == null)
                target = right;
            else if (left != null && left.Card == null)
                target = left;

            if (target == null)
                yield break;

            // The counterattack hits whatever card sits opposite, with a fixed 1 damage and this
            // card as the source.
            CardSlot opposingSlot = Card.Slot.opposingSlot;
            if (opposingSlot != null && opposingSlot.Card != null)
                yield return opposingSlot.Card.TakeDamage(1, Card);

            // Checked again after the damage coroutine, and the move is dropped if this card is
            // gone or the chosen slot has since been filled.
            if (Card == null || Card.Dead || Card.Slot == null)
                yield break;
            if (target.Card != null)
                yield break;

            yield return board.AssignCardToSlot(Card, target, 0.1f);
            Card.Anim.StrongNegationEffect();
            yield return LearnAbility(0.25f);
        }
    }
}
