/*
 * Sigil behaviour that strikes back when its card dies other than by sacrifice. It repeats a
 * 1-damage random strike once per point in triggerCount, then shows a one-time line and resets the
 * counter. The counter starts at 1 and is raised from outside by the TakeDamage patch.
 */
using System.Collections;
using DiskCardGame;
using GALROVIA.Dialogue;
using UnityEngine;

namespace GALROVIA.DragonsRumble
{


    public class DragonRumbleBehaviour : AbilityBehaviour
    {
        public override Ability Ability => DragonRumbleAPI.ability.Id;

        public int triggerCount = 1;

        public void IncreaseTrigger()
        {
            triggerCount++;
        }

        public int GetTriggerCount()
        {
            return triggerCount;
        }
public void ResetTrigger()
{
    triggerCount = 1;
}


        public override bool RespondsToDie(bool wasSacrifice, PlayableCard killer)
        {
            // Sacrificed cards never trigger the strikes.
            return !wasSacrifice;
        }

        public override IEnumerator OnDie(bool wasSacrifice, PlayableCard killer)
        {
            yield return base.PreSuccessfulTriggerSequence();

            // Two counted hits take the counter from 1 to 3, giving three separate strikes that
            // may land on the same or different enemies.
            int damageCount = triggerCount;


            for (int i = 0; i < damageCount; i++)
            {
                yield return DragonRumbleAPI.DealDamage(Card);
            }

            yield return SigilDialogueAPI.ShowFirstTime(
                "DragonRumble",
                "It departs, leaving its enemies to suffer the consequences. " +
                "But the Ring never ends, and neither does its return."
            );
            ResetTrigger();
        }
    }
}
