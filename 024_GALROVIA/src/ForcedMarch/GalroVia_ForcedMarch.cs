/*
 * Registers an ability, usable by both sides, that raises its card's attack each time another card
 * on the same side moves. A Harmony prefix on BoardManager.AssignCardToSlot records each card's
 * previous and destination slot. IsActualMovement uses that record to tell a move between slots
 * apart from a first placement, which has no previous slot. Gains build up in currentTurnStacks.
 * At the end of the owner's turn they move to expiringStacks and the counter resets, so each gain
 * lasts until the end of the owner's next turn. The live attack is returned as a passive buff, not
 * added as a mod.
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

namespace GALROVIA.ForcedMarch
{
    public static class ForcedMarchAPI
    {
        public static AbilityManager.FullAbility ability;
        public static Ability ForcedMarchAbility;

        public static void Init()
        {
            AbilityInfo newInfo = ScriptableObject.CreateInstance<AbilityInfo>();
            newInfo.name = "Forced March";
            newInfo.rulebookName = "Forced March";
            newInfo.metaCategories = new List<AbilityMetaCategory> { AbilityMetaCategory.Part1Rulebook, AbilityMetaCategory.Part1Modular };
            newInfo.powerLevel = 3;
            newInfo.opponentUsable = true;
            newInfo.canStack = false;

            Texture tex = TextureHelper.GetImageAsTexture("GalroVia_Forced_March.png", FilterMode.Point);
            Texture2D pixelTexture = TextureHelper.GetImageAsTexture("GalroVia_Forced_March_px.png", FilterMode.Point);
            if (pixelTexture != null)
            {
                newInfo.pixelIcon = Sprite.Create(pixelTexture, new Rect(0, 0, pixelTexture.width, pixelTexture.height), new Vector2(0.5f, 0.5f));
            }

            System.Reflection.FieldInfo descField = typeof(AbilityInfo).GetField("rulebookDescription", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
            if (descField != null)
            {
                descField.SetValue(newInfo, "When a friendly creature moves, [creature] gains 1 Power until the end of its next turn.");
            }

            ability = AbilityManager.Add("GALROVIA", newInfo, typeof(ForcedMarchBehaviour), tex);
            ForcedMarchAbility = newInfo.ability;

            // The Contains guard keeps the id from being added twice to the learned list.
            if (!ProgressionData.Data.learnedAbilities.Contains(ability.Id))
            {
                ProgressionData.Data.learnedAbilities.Add(ability.Id);
            }
        }
    }

    public class ForcedMarchBehaviour : ExtendedAbilityBehaviour
    {
        /// <summary>
        /// Holds every live instance. Awake adds each instance once and OnDestroy removes it.
        /// </summary>
        public static List<ForcedMarchBehaviour> ActiveForcedMarch = new List<ForcedMarchBehaviour>();

        public override Ability Ability
        {
            get { return ForcedMarchAPI.ability.Id; }

        }


        /// <summary>
        /// Stacks gained before the owner's last turn end. They still count until the next turn end
        /// overwrites them.
        /// </summary>
        private int expiringStacks = 0;
        /// <summary>
        /// Stacks gained since the owner's last turn end.
        /// </summary>
        private int currentTurnStacks = 0;

        private void Awake()
        {
            if (!ActiveForcedMarch.Contains(this)) ActiveForcedMarch.Add(this);
        }

        private void OnDestroy()
        {
            ActiveForcedMarch.Remove(this);
        }

        /// <summary>
        /// Only the card's own attack is raised. Any other target, or this card when dead or off
        /// the board, gets 0.
        /// </summary>
        public override int GetPassiveAttackBuff(PlayableCard target)
        {
            if (this.Card == null || this.Card.Dead || !this.Card.OnBoard || target != this.Card)
            {
                return 0;
            }

            return expiringStacks + currentTurnStacks;
        }

        public override bool RespondsToOtherCardAssignedToSlot(PlayableCard otherCard)
        {
            if (this.Card == null || this.Card.Dead || !this.Card.OnBoard)
            {
                return false;
            }

            if (otherCard == null || otherCard.Dead || otherCard.Slot == null)
            {
                return false;
            }

            // Moves by cards on the other side are ignored.
            if (otherCard.OpponentCard != this.Card.OpponentCard)
                return false;

            // Placing a card from hand has no previous slot, so it does not count as a move.
            if (!ForcedMarchPatch.IsActualMovement(otherCard))
                return false;

            return true;
        }

        public override IEnumerator OnOtherCardAssignedToSlot(PlayableCard otherCard)
        {
            if (this.Card == null || this.Card.Dead || !this.Card.OnBoard)
            {
                yield break;
            }

            if (otherCard == null || otherCard.Dead || otherCard.Slot == null)
            {
                yield break;
            }

            if (otherCard.OpponentCard != this.Card.OpponentCard)
                yield break;

            if (!ForcedMarchPatch.IsActualMovement(otherCard))
                yield break;


            yield return base.PreSuccessfulTriggerSequence();

            // Each qualifying move adds one. Two moves in the same turn give +2.
            currentTurnStacks++;

            yield return base.LearnAbility(0.25f);
        }

        /// <summary>
        /// Fires only at the end of the owner's turn: the player's turn for a player card, the
        /// opponent's turn for an opponent card.
        /// </summary>
        public override bool RespondsToTurnEnd(bool playerTurnEnd)
        {
            if (this.Card == null || this.Card.Dead || !this.Card.OnBoard)
            {
                return false;
            }

            bool isPlayerCard = !this.Card.OpponentCard;
            return playerTurnEnd == isPlayerCard;
        }

        public override IEnumerator OnTurnEnd(bool playerTurnEnd)
        {
            if (this.Card == null || this.Card.Dead || !this.Card.OnBoard)
            {
                yield break;
            }

            bool isPlayerCard = !this.Card.OpponentCard;
            if (playerTurnEnd != isPlayerCard)
                yield break;


            // Overwrites the older stacks, so gains from two turn ends back are dropped. Example:
            // expiring 1 and current 2 become expiring 2 and current 0, so the buff goes from 3 to
            // 2.
            expiringStacks = currentTurnStacks;

            currentTurnStacks = 0;

            yield break;
        }

    }

    [HarmonyPatch(typeof(BoardManager), "AssignCardToSlot")]
    public static class ForcedMarchPatch
    {
        /// <summary>
        /// The slot a card left and the slot it was sent to in one AssignCardToSlot call.
        /// </summary>
        public class AssignmentRecord
        {
            public CardSlot PreviousSlot;
            public CardSlot DestinationSlot;

            public AssignmentRecord(CardSlot previousSlot, CardSlot destinationSlot)
            {
                PreviousSlot = previousSlot;
                DestinationSlot = destinationSlot;
            }

            /// <summary>
            /// True only when both slots are known and differ. A first placement has a null
            /// PreviousSlot.
            /// </summary>
            public bool IsMovement
            {
                get
                {
                    return PreviousSlot != null &&
                           DestinationSlot != null &&
                           PreviousSlot != DestinationSlot;
                }
            }
        }

        /// <summary>
        /// Holds the latest assignment for each card. A later assignment of the same card
        /// overwrites its entry.
        /// </summary>
        public static readonly Dictionary<PlayableCard, AssignmentRecord> Assignments =
            new Dictionary<PlayableCard, AssignmentRecord>();

        [HarmonyPrefix]
        public static void Prefix(PlayableCard card, CardSlot slot)
        {
            if (card == null)
                return;

            Assignments[card] = new AssignmentRecord(card.Slot, slot);
        }


        public static bool IsActualMovement(PlayableCard card)
        {
            if (card == null || card.Slot == null) return false;
            if (!Assignments.TryGetValue(card, out AssignmentRecord record)) return false;
            // The record must match the slot the card is in now. A record from an earlier
            // assignment to another slot is not treated as the current move.
            if (record.DestinationSlot != card.Slot) return false;
            return record.IsMovement;
        }
    }

}
