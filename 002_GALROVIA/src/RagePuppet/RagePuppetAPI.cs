/*
 * Registers the RagePuppeteer ability with the Part1 rulebook and modular categories, power level
 * 3, no opponent use, a point-filtered texture, and a rulebook description set through reflection
 * on the non-public rulebookDescription field. AbilityManager.Add ties it to RagePuppetBehaviour
 * from the SorrowPuppet namespace, and the resulting FullAbility is stored in the static ability
 * field.
 */
using System.Reflection;
using DiskCardGame;
using InscryptionAPI.Card;
using InscryptionAPI.Helpers;
using UnityEngine;

namespace GALROVIA.RagePuppet
{
    public static class RagePuppetAPI
    {
        public static AbilityManager.FullAbility ability;

        public static void Register()
        {
            AbilityInfo info =
                ScriptableObject.CreateInstance<AbilityInfo>();

            info.name = "RagePuppeteer";
            info.rulebookName = "RagePuppeteer";

            info.metaCategories =
                new System.Collections.Generic.List<AbilityMetaCategory>
                {
                    AbilityMetaCategory.Part1Rulebook,
                    AbilityMetaCategory.Part1Modular
                };

            info.powerLevel = 3;
            info.opponentUsable = false;

            var texture =
                TextureHelper.GetImageAsTexture(
                    "GalroVia_Rage_Puppeteer.png",
                    FilterMode.Point
                );

            FieldInfo descriptionField =
                typeof(AbilityInfo).GetField(
                    "rulebookDescription",
                    BindingFlags.Instance | BindingFlags.NonPublic
                );

            // The null-conditional call leaves the description unset, instead of throwing, when
            // the field lookup returns null.
            descriptionField?.SetValue(
                info,
                "When [creature] is played, it transforms an allied creature into a Puppet."
            );

            ability =
                AbilityManager.Add(
                    "GALROVIA",
                    info,
                    typeof(GALROVIA.SorrowPuppet.RagePuppetBehaviour),
                    texture
                );
        }
    }
}
