using DiskCardGame;
using System.Collections;
using UnityEngine;

namespace GALROVIA.DeadlyFang
{
    /// <summary>
    /// Gives the target Poison stacks scaled down by this card's current Power each time it deals
    /// damage.
    /// </summary>
    public class DeadlyFangBehaviour : AbilityBehaviour
    {
        public override Ability Ability => DeadlyFangAPI.ability.Id;

        /// <summary>
        /// Responds to dealing damage.
        /// This effectively triggers when the card attacks.
        /// </summary>
        public override bool RespondsToDealDamage(int amount, PlayableCard target)
        {
            // Ignore cases where the card no longer exists
            if (Card == null || Card.Dead)
                return false;

            // Ignore if target is missing/dead
            if (target == null || target.Dead)
                return false;

            // Only react to actual damage dealt
            return amount > 0;
        }

        /// <summary>
        /// Triggered when this card successfully damages its target.
        /// Final behavior:
        /// - Always gives 4 Poison, minus this card's Power
        /// - Minimum 0 Poison
        /// - So 1-power does 3 Poison, 2-power does 2 Poison, 3-power does 1 Poison
        /// - Fully offsets at 4+ Power
        /// </summary>
        public override IEnumerator OnDealDamage(int amount, PlayableCard target)
        {
            // Safety checks before doing anything
            if (Card == null || Card.Dead)
                yield break;

            // The target may have died from the hit itself, in which case no Poison is applied.
            if (target == null || target.Dead)
                yield break;

            yield return PreSuccessfulTriggerSequence();

            // Attack is read after the trigger sequence, so buffs active at that moment count.
            int attack = Card.Attack;
            // Example: Power 1 gives 3, Power 4 gives 0, Power 6 gives -2, clamped below to 0.
            int poison = 4 - attack;

            if (poison < 0)
                poison = 0;

            // Apply the final Poison amount
            GALROVIA.SmallSigils.SmallSigilManager.AddStacks(
                target,
                GALROVIA.SmallSigils.SmallSigilType.Poison,
                poison
            );

            // Process stack behavior
            yield return GALROVIA.SmallSigils.SmallSigilRuleManager.ProcessAndWait(target);

            // Marks the ability as learned after it has fired.
            yield return LearnAbility(0.25f);
        }
    }
}
