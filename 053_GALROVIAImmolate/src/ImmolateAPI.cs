/*
 * Builds the Immolate ability's AbilityInfo, registers it with InscryptionAPI together with its
 * behaviour type and icon, and keeps the result in a static field. ImmolateBehaviour reads its
 * Ability ID from that field, so Init must run before any card with this sigil is used.
 */
using System.Collections.Generic;
using UnityEngine;
using DiskCardGame;
using InscryptionAPI.Card;
using InscryptionAPI.Helpers;

namespace GALROVIA.Immolate
{
    public static class ImmolateAPI
    {
        /// <summary>
        /// Null until Init assigns it, and ImmolateBehaviour.AbilityID dereferences it.
        /// </summary>
        public static AbilityManager.FullAbility ability;

        public static void Init()
        {
            AbilityInfo info = ScriptableObject.CreateInstance<AbilityInfo>();
            info.name = "Immolate";
            info.rulebookName = "Immolate";
            info.metaCategories = new List<AbilityMetaCategory>
            {
                AbilityMetaCategory.Part1Rulebook,
                AbilityMetaCategory.Part1Modular
            };
            info.powerLevel = 3;
            info.opponentUsable = true;

            Texture tex = TextureHelper.GetImageAsTexture(
                "GalroVia_Immolate.png",
                FilterMode.Point
            );

            // The description is written by reflection to a non-public instance field; if that
            // field is not found, the ability registers without a description.
            var descField = typeof(AbilityInfo).GetField(
                "rulebookDescription",
                System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic
            );
            if (descField != null)
            {
                descField.SetValue(
                    info,
                    "At the start of the end, [creature] gives the opposing creature 3 Blaze."
                );
            }

            ability = AbilityManager.Add(
                "GALROVIA",
                info,
                typeof(ImmolateBehaviour),
                tex
            );

            Debug.Log("[GALROVIA] Immolate registered. ID=" + ability.Id);
        }
    }
}
