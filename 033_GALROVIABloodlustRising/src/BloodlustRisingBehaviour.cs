/*
 * Gives the carrying card 2 Gluttony stacks each time it kills another card, then plays the
 * learn-ability cue.
 */
using System.Collections;
using System.Collections.Generic;
using DiskCardGame;
using GALROVIA.SmallSigils;

namespace GALROVIA.BloodlustRising
{
    public class BloodlustRisingBehaviour : AbilityBehaviour
    {
        public override Ability Ability => BloodlustRisingAPI.ability.Id;

        public override bool RespondsToOtherCardDie(PlayableCard card, CardSlot deathSlot, bool fromCombat, PlayableCard killer)
        {
            // Only deaths where this card is the killer lead on to OnOtherCardDie.
            return killer == Card;
        }

        public override IEnumerator OnOtherCardDie(PlayableCard card, CardSlot deathSlot, bool fromCombat, PlayableCard killer)
        {
            // The killer may itself be gone or dead by now, and then it gains nothing.
            if (Card == null || Card.Dead) yield break;
            yield return PreSuccessfulTriggerSequence();
            SmallSigilManager.AddStacks(Card, SmallSigilType.Gluttony, 2);
            yield return LearnAbility(0.25f);
        }
    }
}
