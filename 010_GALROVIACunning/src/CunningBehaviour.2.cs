/*
 * Gives the Cunning card a passive attack buff equal to the number of sigils on the living card in
 * its opposing slot. The buff is zero whenever its own card is dead, off the board or unopposed.
 */
using DiskCardGame;
using InscryptionAPI.Card;
using UnityEngine;

namespace GALROVIA.Cunning
{
    public class CunningBehaviour : ExtendedAbilityBehaviour
    {
        public static Ability ability;

        public override Ability Ability
        {
            get { return CunningAPI.ability.Id; }
        }

        /// <summary>
        /// Returns a buff only when the target is this ability's own card, so any other card passed
        /// in gets nothing from it.
        /// </summary>
        public override int GetPassiveAttackBuff(PlayableCard target)
        {
            if (Card == null)
                return 0;

            if (Card.Dead || !Card.OnBoard)
            {
                return 0;
            }

            // Only this card gains power.
            if (target != Card)
            {
                return 0;
            }

            // Need a creature opposite this card.
            if (Card.Slot == null || Card.Slot.opposingSlot == null)
            {
                return 0;
            }

            PlayableCard opponent = Card.Slot.opposingSlot.Card;
            if (opponent == null || opponent.Dead)
            {
                return 0;
            }

            return GetSigilCount(opponent);
        }

        /// <summary>
        /// Adds the count of the card's base ability list to the count of each temporary mod's
        /// ability list, so repeated sigils are counted separately; for example, two base sigils
        /// plus one mod adding one sigil gives 3.
        /// </summary>
        private static int GetSigilCount(PlayableCard card)
        {
            if (card == null)
                return 0;

            int sigils = 0;

            if (card.Info != null && card.Info.Abilities != null)
            {
                sigils += card.Info.Abilities.Count;
            }

            if (card.TemporaryMods != null)
            {
                foreach (CardModificationInfo mod in card.TemporaryMods)
                {
                    if (mod != null && mod.abilities != null)
                    {
                        sigils += mod.abilities.Count;
                    }
                }
            }

            return sigils;
        }
    }
}
