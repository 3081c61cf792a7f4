/*
 * Builds and registers the Crimson Rush ability at startup. Init creates an AbilityInfo, fills its
 * names, rulebook category, power level and flags, and loads its icon. It then writes the
 * non-public description by reflection and passes everything to AbilityManager.Add. The result is
 * kept in the static field, whose Id the behaviour and the combat patch use to recognise the
 * ability.
 */
using System.Collections.Generic;
using System.Reflection;
using DiskCardGame;
using InscryptionAPI.Card;
using InscryptionAPI.Helpers;
using InscryptionAPI.Guid;
using UnityEngine;

namespace GALROVIA.CrimsonRush
{
    public static class CrimsonRushAPI
    {
        /// <summary>
        /// Stays null until Init assigns it.
        /// </summary>
        public static AbilityManager.FullAbility ability;

        public static void Init()
        {
            AbilityInfo info = ScriptableObject.CreateInstance<AbilityInfo>();

            info.name = "Crimson Rush";
            info.rulebookName = "Crimson Rush";

            info.metaCategories = new List<AbilityMetaCategory>
            {
                AbilityMetaCategory.Part1Rulebook
            };

            info.powerLevel = 5;
            info.opponentUsable = false;
            info.canStack = false;

            Texture texture =
                TextureHelper.GetImageAsTexture(
                    "GalroVia_Crimson_Rush.png",
                    FilterMode.Point
                );

            // The description is set through reflection on the private rulebookDescription field
            // rather than through a public member.
            FieldInfo fi =
                typeof(AbilityInfo).GetField(
                    "rulebookDescription",
                    BindingFlags.NonPublic | BindingFlags.Instance
                );

            // If the field isn't found, the ability still registers, just with no description
            // text.
            if (fi != null)
            {
                fi.SetValue(
                    info,
                    "When [creature] attacks, it targets opposing creatures first and gains 1 additional attack after a kill."
                );
            }

            ability = AbilityManager.Add(
                "GALROVIA",
                info,
                typeof(CrimsonRushBehaviour),
                texture
            );
        }
    }
}
