// Stand-in for the card game's base sigils that change whom a card strikes (Double, Split and Tri Strike),
// its activated sigils (clicked by the player; Stats Up gives +1/+1), and the rulebook entries of these
// and of the aura sigils (Leader, enemy buff and debuff, Made of Stone) that passive buffs read.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace DiskCardGame
{
    public partial class PlayableCard
    {
        public bool HasTriStrike() => HasAbility(Ability.TriStrike);

        /// <summary>The opposing slot; with Split Strike the two beside it instead; with Tri Strike all three, left to right;
        /// Double Strike strikes the opposing slot once more.</summary>
        private List<CardSlot> GetStrikeSlots()
        {
            CardSlot opposing = Slot.opposingSlot;
            var adjacent = Singleton<BoardManager>.Instance.GetAdjacentSlots(opposing);
            var slots = new List<CardSlot>();
            if (HasTriStrike()) slots.AddRange(adjacent.Append(opposing).OrderBy(s => s.Index));
            else if (HasAbility(Ability.SplitStrike)) slots.AddRange(adjacent);
            else slots.Add(opposing);
            if (HasAbility(Ability.DoubleStrike)) slots.Add(opposing);
            return slots;
        }
    }

    public abstract partial class ActivatedAbilityBehaviour : AbilityBehaviour
    {
        protected virtual bool CanActivate() => true;
        protected abstract IEnumerator Activate();

        /// <summary>The player clicks the sigil: it activates if it can.</summary>
        public IEnumerator OnActivatedAbility()
        {
            if (CanActivate()) yield return Activate();
        }
    }

    public partial class ActivatedStatsUp : ActivatedAbilityBehaviour
    {
        public override Ability Ability => Ability.ActivatedStatsUp;

        protected override IEnumerator Activate()
        {
            Card.AddTemporaryMod(new CardModificationInfo(1, 1));
            yield break;
        }
    }

    public static partial class AbilitiesUtil
    {
        private static void AddStrikeAndAuraSigils()
        {
            foreach (var ability in new[] { Ability.DoubleStrike, Ability.SplitStrike, Ability.TriStrike, Ability.BuffNeighbours,
                Ability.BuffEnemy, Ability.DebuffEnemy, Ability.MadeOfStone, Ability.ActivatedStatsUp })
                AllData.Add(BaseInfo(ability, 0, AbilityMetaCategory.Part1Rulebook));
            BehaviourTypes[Ability.ActivatedStatsUp] = typeof(ActivatedStatsUp);
        }
    }
}
