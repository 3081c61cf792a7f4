// Stand-in for the card game's attack animation: nothing moves here, so the impact comes at once.
using System;

namespace DiskCardGame
{
    public partial class CardAnimationController
    {
        public void PlayAttackAnimation(bool attackPlayer, CardSlot targetSlot, Action impactCallback = null) => impactCallback?.Invoke();
    }

    public partial class PlayableCard
    {
        /// <summary>A flying card whose opposing card reaches up to block it.</summary>
        public bool IsFlyingAttackingReach() =>
            HasAbility(Ability.Flying) && Slot?.opposingSlot?.Card != null && Slot.opposingSlot.Card.HasAbility(Ability.Reach);
    }
}
