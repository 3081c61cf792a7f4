/*
 * Behaviour for the Puppet Sad ability; it exposes the trigger sequence through a public method so
 * SorrowPuppetDiePatch can play it before the puppet dies in an ally's place.
 */
using DiskCardGame;
using InscryptionAPI.Card;
using System.Collections;

namespace GALROVIA.SorrowPuppet
{
    public class SorrowPuppetBehaviour : ExtendedAbilityBehaviour
    {
		public static Ability ability;
        public override Ability Ability
        {
            get
            {
                return SorrowPuppetAPI.SorrowPuppetAbility.Id;
            }
        }

        public IEnumerator TriggerPreSuccessfulSequence()
        {
            yield return this.PreSuccessfulTriggerSequence();
        }
    }
}
