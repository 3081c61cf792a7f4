// Stand-in for the modding library's base-game abilities list, its count of a sigil's stacks on a card, and
// its direct-damage helper for an attack from one slot into another.
using System.Collections.Generic;
using System.Linq;
using DiskCardGame;

namespace InscryptionAPI.Card
{
    public static partial class AbilityManager
    {
        /// <summary>The game's own abilities (no mod's id), with their shared info.</summary>
        public static List<FullAbility> BaseGameAbilities =>
            AbilitiesUtil.AllData.Where(i => !NewAbilities.Any(n => n.Info == i))
                .Select(i => new FullAbility(null, i.ability, i, AbilitiesUtil.BehaviourTypes.TryGetValue(i.ability, out var t) ? t : null, i.abilityIcon)).ToList();
    }

    public static partial class CardExtensions
    {
        public static int GetAbilityStacks(this PlayableCard card, Ability ability) => card.GetAbilities().Count(a => a == ability);
    }
}

namespace InscryptionAPI.Triggers
{
    public static class SlotAttackSlotPatches
    {
        /// <summary>The damage an attack from that slot deals straight into the other this phase: the attacker's power.</summary>
        public static int DamageToDealThisPhase(CardSlot attackingSlot, CardSlot opposingSlot) => attackingSlot.Card != null ? attackingSlot.Card.Attack : 0;
    }
}
