/*
 * Makes a card attack again after it kills another card. The die hook fires only when the killer
 * is this card. The handler then checks that the card is still alive and in a slot before asking
 * CustomAttackResolver for one more attack at the opposing slot.
 */
using DiskCardGame;
using GALROVIA.Combat;
using System.Collections;
using UnityEngine;

namespace GALROVIA.BloodStrike
{
    public class BloodStrikeBehaviour : AbilityBehaviour
    {
        public override Ability Ability
        {
            get { return BloodStrikeAPI.ability.Id; }
        }

        public override bool RespondsToOtherCardDie(
            PlayableCard card,
            CardSlot deathSlot,
            bool fromCombat,
            PlayableCard killer)
        {
            return killer == base.Card;
        }

        public override IEnumerator OnOtherCardDie(
            PlayableCard card,
            CardSlot deathSlot,
            bool fromCombat,
            PlayableCard killer)
        {
            yield return PreSuccessfulTriggerSequence();

            // The trigger sequence yields first, so the card is rechecked before its slot is read.
            if (Card == null || Card.Dead || Card.Slot == null)
                yield break;

            CardSlot attackingSlot = Card.Slot;
            CardSlot opposingSlot = attackingSlot.opposingSlot;

            if (opposingSlot == null)
                yield break;

            yield return CustomAttackResolver.RequestAttack(attackingSlot, opposingSlot);

            yield return LearnAbility(0.25f);
        }
    }
}
