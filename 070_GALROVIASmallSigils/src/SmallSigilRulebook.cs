/*
 * For each name and rule pair, builds an AbilityInfo listed in the Part 1 rulebook and registers
 * it under the GALROVIA.SmallSigils id, which gives one rulebook entry per stack rule.
 */
using System.Collections.Generic;
using System.Reflection;
using DiskCardGame;
using InscryptionAPI.Card;
using UnityEngine;

namespace GALROVIA.SmallSigils
{
    /// <summary>The stack rules' rulebook entries, named and worded as 020's tables translate them; no card carries them.</summary>
    public static class SmallSigilRulebook
    {
        private static readonly (string name, string rule)[] Rules =
        {
            ("Blaze", "Every 2 Blaze, the bearer takes 1 damage."),
            ("Poison", "Every 4 Poison, the bearer dies."),
            ("Gluttony", "Every 3 Gluttony, the bearer gains 1 Power and 1 Health.After triggering 3 times in a battle, the bearer dies."),
            ("Slow", "Every 3 Slow, the bearer loses its attack this turn."),
            ("Speed", "For every 3 Speed, attacks once."),
        };

        public static void Register()
        {
            foreach (var (name, rule) in Rules)
            {
                AbilityInfo info = ScriptableObject.CreateInstance<AbilityInfo>();
                info.name = name;
                info.rulebookName = name;
                info.metaCategories = new List<AbilityMetaCategory> { AbilityMetaCategory.Part1Rulebook };
                // The text goes into the non-public rulebookDescription field by reflection; if
                // that field did not exist, GetField would return null and SetValue would throw.
                typeof(AbilityInfo).GetField("rulebookDescription", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(info, rule);
                // No behaviour type and no icon texture are passed, so the ability exists only as
                // a rulebook entry.
                AbilityManager.Add("GALROVIA.SmallSigils", info, null, null);
            }
        }
    }
}
