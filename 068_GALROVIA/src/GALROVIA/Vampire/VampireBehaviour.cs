/*
 * Heals the card carrying the Vampire ability by 1 whenever it deals at least 1 damage while it is
 * alive and on the board, then plays the ability's learn step.
 */
using System.Collections;
using DiskCardGame;

namespace GALROVIA.Vampire
{
    public class VampireBehaviour : AbilityBehaviour
    {
        public override Ability Ability => VampireAPI.ability.Id;

        public override bool RespondsToDealDamage(int amount, PlayableCard target)
        {
            return amount >= 1 && Card != null && !Card.Dead && Card.OnBoard;
        }

        public override IEnumerator OnDealDamage(int amount, PlayableCard target)
        {
            yield return base.PreSuccessfulTriggerSequence();

            // Checked again after the pre-trigger sequence yields, because the card may have died
            // in the meantime.
            if (Card == null || Card.Dead) yield break;

            // Heals only when the card is below its maximum. For example, MaxHealth 3 and Health 2
            // gives 1, so it heals. At full health nothing changes, but the learn step still runs.
            int missingHealth = Card.MaxHealth - Card.Health;
            if (missingHealth > 0)
            {
                Card.HealDamage(1);
                Card.RenderCard();
            }

            yield return base.LearnAbility(0.25f);
            yield break;
        }
    }
}
