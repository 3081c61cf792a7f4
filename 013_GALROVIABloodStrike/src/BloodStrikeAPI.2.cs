/*
 * Builds the Blood Strike ability info and registers it with the InscryptionAPI ability manager.
 * The result goes in a static field whose Id BloodStrikeBehaviour returns as its Ability, so Init
 * must run before that getter is read.
 */
using DiskCardGame;
using InscryptionAPI.Card;
using InscryptionAPI.Helpers;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

namespace GALROVIA.BloodStrike
{
    public static class BloodStrikeAPI
    {
        public static AbilityManager.FullAbility ability;

        public static void Init()
        {
            AbilityInfo info = ScriptableObject.CreateInstance<AbilityInfo>();

            info.name = "Blood Strike";
            info.rulebookName = "Blood Strike";

            info.metaCategories = new List<AbilityMetaCategory>
            {
                AbilityMetaCategory.Part1Rulebook,
                AbilityMetaCategory.Part1Modular
            };
            info.powerLevel = 5;
            info.opponentUsable = true;
            info.canStack = false;

            Texture icon = TextureHelper.GetImageAsTexture("OblaRa_Strike.png", FilterMode.Point);

            // The description is written by reflection into a non-public instance field; if no
            // such field exists, this code sets no description.
            FieldInfo rulebookDesc =
                typeof(AbilityInfo).GetField("rulebookDescription",
                BindingFlags.Instance | BindingFlags.NonPublic);
            if (rulebookDesc != null)
            {
                rulebookDesc.SetValue(info, "When [creature] kills another creature, it attacks again.");
            }

            // Ties the info, behaviour type and icon under the GALROVIA prefix.
            ability = AbilityManager.Add(
                "GALROVIA",
                info,
                typeof(BloodStrikeBehaviour),
                icon
            );
        }
    }
}
