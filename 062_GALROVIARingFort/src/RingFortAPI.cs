/*
 * Builds the Ring Fort AbilityInfo and registers it with InscryptionAPI, which links it to
 * RingFortBehaviour and an icon texture. The returned registration is kept in a static field so
 * the behaviour and the combat patches can look up its Id.
 */
using DiskCardGame;
using InscryptionAPI.Card;
using InscryptionAPI.Helpers;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

namespace GALROVIA.RingFort
{
    public class RingFortAPI
    {
        /// <summary>
        /// Stays null until Init runs. Reading Id from any patch before then would throw.
        /// </summary>
        public static AbilityManager.FullAbility ability;

        public static void Init()
        {
            AbilityInfo info = ScriptableObject.CreateInstance<AbilityInfo>();

            info.name = "RingFort";
            info.rulebookName = "Ring Fort";
            info.powerLevel = 5;

            info.metaCategories = new List<AbilityMetaCategory>
            {
                AbilityMetaCategory.Part1Rulebook
            };

            // The description is written through reflection on a non-public instance field. If the
            // field is not found, the ability registers with no rulebook text and no error.
            FieldInfo field =
                typeof(AbilityInfo).GetField(
                    "rulebookDescription",
                    BindingFlags.NonPublic | BindingFlags.Instance
                );

            if (field != null)
            {
                field.SetValue(
                    info,
                    "When [creature] takes damage, it intercepts the attack and reduces that damage by 1."
                );
            }

            Texture2D tex =
                TextureHelper.GetImageAsTexture(
                    "NorveDor_Fort.png",
                    FilterMode.Point
                );

            // The Id that comes back is the value every HasAbility check in the patches compares
            // against.
            ability = AbilityManager.Add(
                "GALROVIA",
                info,
                typeof(RingFortBehaviour),
                tex
            );

            Debug.Log("Ring Fort registered ID = " + ability.Id);
        }
    }
}
