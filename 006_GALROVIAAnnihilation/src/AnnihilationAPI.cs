/*
 * Creates and registers the Annihilation ability once at startup. It fills an AbilityInfo with
 * names, rulebook category, power level and flags, and loads the icon. It sets the rulebook text
 * by reflection, then registers everything with AbilityManager under the "GALROVIA" prefix.
 */
using System.Collections.Generic;
using DiskCardGame;
using UnityEngine;
using InscryptionAPI.Card;
using InscryptionAPI.Helpers;

namespace GALROVIA.Annihilation
{
    public static class AnnihilationAPI
    {
        /// <summary>
        /// Null until Init runs, and AnnihilationBehaviour.Ability reads its Id, so Init must come
        /// first.
        /// </summary>
        public static AbilityManager.FullAbility ability;

        public static void Init()
        {
            AbilityInfo info = ScriptableObject.CreateInstance<AbilityInfo>();

            info.name = "Annihilation";
            info.rulebookName = "Annihilation";

            info.metaCategories = new List<AbilityMetaCategory>()
            {
                AbilityMetaCategory.Part1Rulebook
            };

            info.powerLevel = 5;

            info.opponentUsable = false;
            // Neither opponent cards nor a second copy on one card get this ability.
            info.canStack = false;

            Texture texture = TextureHelper.GetImageAsTexture("GalroVia_Annihilation.png", FilterMode.Point);

            // If the field isn't found, GetField returns null and the card keeps no description,
            // with no error.
            var field = typeof(AbilityInfo).GetField(
                "rulebookDescription",
                System.Reflection.BindingFlags.Instance |
                System.Reflection.BindingFlags.NonPublic
            );

            if (field != null)
            {
                field.SetValue(
                    info,
                    "At the end of the turn, [creature] kills all creatures with less than 2 Health. " +
                    "For each creature killed this way, [creature] gains 1 Power."
                );
            }

            ability = AbilityManager.Add(
                "GALROVIA",
                info,
                typeof(AnnihilationBehaviour),
                texture
            );
        }
    }
}
