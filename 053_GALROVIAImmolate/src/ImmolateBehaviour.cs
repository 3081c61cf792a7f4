/*
 * Gives the card facing this sigil's bearer 3 Blaze stacks at the end of the bearer's own turn. It
 * then waits for SmallSigilRuleManager to process them before the ability is shown as learned.
 */
using System.Collections;
using UnityEngine;
using DiskCardGame;
using GALROVIA.SmallSigils;

namespace GALROVIA.Immolate
{
    public class ImmolateBehaviour : AbilityBehaviour
    {
        public static Ability AbilityID => ImmolateAPI.ability.Id;
        public override Ability Ability => AbilityID;

        public override bool RespondsToTurnEnd(bool playerTurnEnd)
        {
            if (Card == null || Card.Dead)
                return false;

            // Fires on the owner's turn end: a player card (OpponentCard false) responds when
            // playerTurnEnd is true, and an opponent card responds when it is false.
            return Card.OpponentCard != playerTurnEnd;
        }

        public override IEnumerator OnTurnEnd(bool playerTurnEnd)
        {
            if (Card == null || Card.Dead)
                yield break;

            CardSlot opposingSlot = Card.Slot.opposingSlot;
            if (opposingSlot == null || opposingSlot.Card == null)
                yield break;

            PlayableCard target = opposingSlot.Card;
            if (target == null || target.Dead)
                yield break;

            yield return PreSuccessfulTriggerSequence();

            // Checked again because the trigger sequence yields before the stacks are added.
            if (target != null && !target.Dead)
            {
                SmallSigilManager.AddStacks(
                    target,
                    SmallSigilType.Blaze,
                    3
                );

                // Waits until the three Blaze stacks have been processed before the ability is
                // learned.
                yield return SmallSigilRuleManager.ProcessAndWait(target);
            }

            yield return LearnAbility(0.25f);
        }
    }
}
