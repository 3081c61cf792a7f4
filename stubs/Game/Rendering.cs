// Stand-in for the card game's card rendering: redrawing a card shows nothing here; refreshing its
// on-board effects gives it the behaviours of the sigils it has come to have.
using System.Linq;

namespace DiskCardGame
{
    public partial class Card
    {
        public void RenderCard() { }
    }

    public partial class PlayableCard
    {
        /// <summary>A sigil the card has come to have other than from its info or a mod (granted through
        /// HasAbility) takes hold: the card gets its behaviour.</summary>
        public void UpdateFaceUpOnBoardEffects()
        {
            var held = TriggerHandler.receivers.OfType<AbilityBehaviour>().Select(b => b.Ability);
            foreach (var ability in AbilitiesUtil.BehaviourTypes.Keys.Except(GetAbilities()).Except(held).Where(HasAbility).ToList())
                AddAbilityBehaviour(ability);
        }
    }
}
