/*
 * Reacts when another card dies and this ability's card is the killer. After the standard trigger
 * sequence it passes the card and 1 to ExtraAttackState.AddStored. The ability id is read from a
 * static field that BloodStrikeAPI.Init fills.
 */
using System.Collections;
using DiskCardGame;
using InscryptionAPI.Card;

namespace GALROVIA.BloodStrike
{
    public class BloodStrikeBehaviour
        : ExtendedAbilityBehaviour
    {
        /// <summary>
        /// Assigned by BloodStrikeAPI.Init; holds the enum default until then.
        /// </summary>
        public static Ability ability;

        public override Ability Ability
        {
            get
            {
                return ability;
            }
        }

        public override bool RespondsToOtherCardDie(
            PlayableCard card,
            CardSlot deathSlot,
            bool fromCombat,
            PlayableCard killer)
        {
            // Only a living card still on the board responds.
            if (Card == null ||
                Card.Dead ||
                !Card.OnBoard)
            {
                return false;
            }

            if (card == null)
            {
                return false;
            }

            // Reference comparison, so only deaths caused by this exact card count.
            return killer == Card;
        }

        public override IEnumerator OnOtherCardDie(
            PlayableCard card,
            CardSlot deathSlot,
            bool fromCombat,
            PlayableCard killer)
        {
            yield return PreSuccessfulTriggerSequence();

            // Checked again after PreSuccessfulTriggerSequence, because the card may have died
            // while it ran.
            if (Card == null ||
                Card.Dead)
            {
                yield break;
            }

            GALROVIA.Combat.ExtraAttackState.AddStored(
                Card,
                1
            );

            yield break;
        }
    }
}
