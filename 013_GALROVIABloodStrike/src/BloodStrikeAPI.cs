/*
 * Builds the Blood Strike ability when the plugin loads and registers it with the Inscryption API.
 * It creates an AbilityInfo, writes the rulebook text into a non-public field through reflection,
 * and registers the ability with its icon texture. It then keeps the returned FullAbility and
 * copies its Id into BloodStrikeBehaviour.ability. Init must run before any card with the ability
 * triggers, because the behaviour reports its Ability from that static field.
 */
using System.Collections.Generic;
using System.Reflection;
using DiskCardGame;
using InscryptionAPI.Card;
using InscryptionAPI.Helpers;
using UnityEngine;

namespace GALROVIA.BloodStrike
{
    public static class BloodStrikeAPI
    {
        /// <summary>
        /// Filled by Init; null until Init has run.
        /// </summary>
        public static AbilityManager.FullAbility ability;

        public static void Init()
        {
            AbilityInfo info =
                ScriptableObject.CreateInstance<AbilityInfo>();

            info.name = "Blood Strike";
            info.rulebookName = "Blood Strike";

            info.metaCategories =
                new List<AbilityMetaCategory>()
                {
                    AbilityMetaCategory.Part1Rulebook,
                    AbilityMetaCategory.Part1Modular
                };

            info.powerLevel = 5;
            info.opponentUsable = true;
            info.canStack = false;

            Texture texture =
                TextureHelper.GetImageAsTexture(
                    "OblaRa_Strike.png",
                    FilterMode.Point
                );

            // The lookup uses non-public instance flags; if it returns null, the description is
            // skipped and registration still goes ahead.
            FieldInfo rulebookField =
                typeof(AbilityInfo).GetField(
                    "rulebookDescription",
                    BindingFlags.Instance |
                    BindingFlags.NonPublic
                );

            if (rulebookField != null)
            {
                rulebookField.SetValue(
                    info,
                    "When [creature] kills, it gains 1 attack."
                );
            }

            ability =
                AbilityManager.Add(
                    "GALROVIA",
                    info,
                    typeof(BloodStrikeBehaviour),
                    texture
                );

            // Must follow Add, since the Id exists only after registration; BloodStrikeBehaviour's
            // Ability property returns this value.
            BloodStrikeBehaviour.ability = ability.Id;

            // The Contains check keeps a duplicate id out of learnedAbilities.
            if (!ProgressionData.Data.learnedAbilities.Contains(
                ability.Id))
            {
                ProgressionData.Data.learnedAbilities.Add(
                    ability.Id
                );
            }
        }
    }
}
