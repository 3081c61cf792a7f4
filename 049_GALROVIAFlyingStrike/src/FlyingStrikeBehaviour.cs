/*
 * Per-card behaviour that makes the card attack only its opposing slot and arms a one-use Flying
 * bonus. When the game asks for opposing slots, it returns that single slot and calls
 * FlyingStrikePatch.MarkFlyingStrikeAttack, which spends the card's charge so the patch gives its
 * next slot attack temporary Flying. The owner's upkeep refills the charge to one.
 */
using System.Collections;
using System.Collections.Generic;

using DiskCardGame;

using InscryptionAPI.Card;

using UnityEngine;

namespace GALROVIA.FlyingStrike
{
    public class FlyingStrikeBehaviour : ExtendedAbilityBehaviour
    {
        public static Ability ability;

        /// <summary>
        /// Resolves through FlyingStrikeAPI.ability, so registration must already have happened.
        /// </summary>
        public override Ability Ability
        {
            get
            {
                return FlyingStrikeAPI.ability.Id;
            }
        }

        // Flying Strike is only allowed once when the creature attacks.
        private int flyingCharges = 1;

        public bool HasCharge()
        {
            return flyingCharges > 0;
        }

        public void ConsumeCharge()
        {
            // The guard keeps the count from going below zero.
            if (flyingCharges > 0)
            {
                flyingCharges--;
            }
        }

        public override bool RespondsToGetOpposingSlots()
        {
            return true;
        }

        /// <summary>
        /// Ignores both incoming lists and returns either one slot or an empty list. Marking
        /// happens here, before SlotAttackSlot runs, so the patch's postfix finds the card in its
        /// set.
        /// </summary>
        public override List<CardSlot> GetOpposingSlots(
            List<CardSlot> originalSlots,
            List<CardSlot> otherAddedSlots
        )
        {
            List<CardSlot> result = new List<CardSlot>();

            CardSlot opposingSlot = this.Card.OpposingSlot();

            if (opposingSlot != null)
            {
                FlyingStrikePatch.MarkFlyingStrikeAttack(
                    this.Card,
                    opposingSlot
                );

                result.Add(opposingSlot);
            }

            return result;
        }

        public override bool RespondsToUpkeep(bool playerUpkeep)
        {
            // Dead or off-board cards don't respond, so their charge isn't reset.
            if (this.Card == null || this.Card.Dead || !this.Card.OnBoard)
            {
                return false;
            }

            // Matches only the owner's upkeep: a player card (OpponentCard false) responds when
            // playerUpkeep is true, an opponent card when it is false.
            return this.Card.OpponentCard != playerUpkeep;
        }

        public override IEnumerator OnUpkeep(bool playerUpkeep)
        {
            this.flyingCharges = 1;
            yield break;
        }
    }
}
