// Stand-in for the modding library's stat icon manager: each new stat icon gets a fresh id, and a card
// that carries it gets its behaviour.
using System;
using System.Collections.Generic;
using DiskCardGame;

namespace InscryptionAPI.Card
{
    public static partial class StatIconManager
    {
        public class FullStatIcon
        {
            public SpecialStatIcon Id { get; }
            public SpecialTriggeredAbility AbilityId { get; }
            public StatIconInfo Info { get; }
            public Type VariableStatBehavior { get; }

            public FullStatIcon(SpecialStatIcon id, SpecialTriggeredAbility abilityId, StatIconInfo info, Type behaviour)
            {
                Id = id; AbilityId = abilityId; Info = info; VariableStatBehavior = behaviour;
            }
        }

        public static readonly List<FullStatIcon> AllStatIcons = new List<FullStatIcon>();

        public static FullStatIcon Add(string guid, StatIconInfo info, Type behavior)
        {
            // guid is ignored and ids count on from NUM_ICONS in the order icons are added. The
            // modding library derives them from the guid and name instead.
            var id = (SpecialStatIcon)((int)SpecialStatIcon.NUM_ICONS + 1 + AllStatIcons.Count);
            var abilityId = (SpecialTriggeredAbility)((int)SpecialTriggeredAbility.NUM_ABILITIES + 1 + AllStatIcons.Count);
            info.iconType = id;
            StatIconInfo.AllIconInfo.Add(info);
            AbilitiesUtil.SpecialBehaviourTypes[abilityId] = behavior;
            var full = new FullStatIcon(id, abilityId, info, behavior);
            AllStatIcons.Add(full);
            return full;
        }
    }
}
