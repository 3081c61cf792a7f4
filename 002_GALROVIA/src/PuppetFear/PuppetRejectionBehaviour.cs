/*
 * Marker behaviour for Puppet Rejection; the blocking itself happens in PuppetRejectionPatch.
 */
using DiskCardGame;
using InscryptionAPI.Card;

namespace GALROVIA.PuppetFear
{
    public class PuppetRejectionBehaviour : ExtendedAbilityBehaviour
    {
        public override Ability Ability
        {
            get
            {
                return PuppetRejectionAPI.ability.Id;
            }
        }
    }
}
