/*
 * Component type for the sigil; it only overrides Ability to report the registered id.
 */
using DiskCardGame;

namespace GALROVIA.WolfJackal
{
    public class WolfAndJackalBehaviour : AbilityBehaviour
    {
        public override Ability Ability
        {
            get
            {
                return WolfAndJackalAPI.ability.Id;
            }
        }
    }
}
