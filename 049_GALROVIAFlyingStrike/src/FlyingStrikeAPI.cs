/*
 * Builds the Flying Strike ability definition at startup and registers it with the InscryptionAPI
 * AbilityManager, pairing it with FlyingStrikeBehaviour and an icon loaded from an image file. The
 * FullAbility returned by the registration is kept in a static field so the behaviour can report
 * its Id, so Init must run before any card uses the ability.
 */
using System.Collections.Generic;
using System.Reflection;

using DiskCardGame;

using InscryptionAPI.Card;
using InscryptionAPI.Helpers;

using UnityEngine;

namespace GALROVIA.FlyingStrike
{
    public static class FlyingStrikeAPI
    {
        /// <summary>
        /// Null until Init runs; FlyingStrikeBehaviour.Ability reads its Id.
        /// </summary>
        public static AbilityManager.FullAbility ability;

        public static void Init()
        {
            AbilityInfo abilityInfo = ScriptableObject.CreateInstance<AbilityInfo>();
            abilityInfo.name = "Flying Strike";
            abilityInfo.rulebookName = "Flying Strike";
            abilityInfo.metaCategories = new List<AbilityMetaCategory>
            {
                AbilityMetaCategory.Part1Rulebook
            };
            abilityInfo.powerLevel = 5;
            abilityInfo.opponentUsable = false;
            abilityInfo.canStack = false;

            Texture abilityTexture = TextureHelper.GetImageAsTexture(
                "GalroVia_Flying_Strike.png",
                FilterMode.Point
            );

            // The description is written through reflection into a non-public instance field; if
            // the lookup returns null, the description is left unset instead of throwing.
            FieldInfo rulebookDescriptionField = typeof(AbilityInfo).GetField(
                "rulebookDescription",
                BindingFlags.Instance | BindingFlags.NonPublic
            );

            if (rulebookDescriptionField != null)
            {
                rulebookDescriptionField.SetValue(
                    abilityInfo,
                    "When [creature] attacks, make an additional Flying Strike."
                );
            }

            // The behaviour type given here is the component the game attaches to cards that carry
            // this ability.
            ability = AbilityManager.Add(
                "GALROVIA",
                abilityInfo,
                typeof(FlyingStrikeBehaviour),
                abilityTexture
            );
        }
    }
}
