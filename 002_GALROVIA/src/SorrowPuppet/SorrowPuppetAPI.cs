/*
 * Registers two abilities and keeps their FullAbility objects in static fields: Memorial, tied to
 * MemorialBehaviour, and Puppet Sad, tied to SorrowPuppetBehaviour. Both use the Part1 rulebook
 * category, cannot be used by the opponent, and take a point-filtered texture from TextureHelper.
 * Their rulebook text goes in through reflection on the non-public rulebookDescription field and
 * is left unset if the lookup fails. SorrowPuppetBehaviour reports SorrowPuppetAbility.Id as its
 * Ability, so Register must run before those cards are used. MemorialSacrificePatch and
 * SorrowPuppetDiePatch find these cards by their behaviour components rather than by ability id.
 */
using DiskCardGame;
using InscryptionAPI.Helpers;
using System.Reflection;
using UnityEngine;
using InscryptionAPI.Card;

namespace GALROVIA.SorrowPuppet
{
    public static class SorrowPuppetAPI
    {
        /// <summary>
        /// Memorial ability; its behaviour receives OnSacrificeExecuted calls from
        /// MemorialSacrificePatch before each sacrifice.
        /// </summary>
        public static AbilityManager.FullAbility MemorialAbility;
        /// <summary>
        /// Puppet Sad ability; SorrowPuppetDiePatch lets a card with this behaviour die in place of
        /// an ally on its side.
        /// </summary>
        public static AbilityManager.FullAbility SorrowPuppetAbility;

        public static void Register()
        {	
            AbilityInfo memorialInfo =
                ScriptableObject.CreateInstance<AbilityInfo>();

            memorialInfo.name = "Memorial";
            memorialInfo.rulebookName = "Memorial";
            memorialInfo.metaCategories =
                new System.Collections.Generic.List<AbilityMetaCategory>
                {
                    AbilityMetaCategory.Part1Rulebook
                };
            memorialInfo.powerLevel = 4;
            memorialInfo.opponentUsable = false;

            var memorialTexture =
                TextureHelper.GetImageAsTexture(
                    "GalroVia_Memorial.png",
                    FilterMode.Point
                );

            FieldInfo memorialDescriptionField =
                typeof(AbilityInfo).GetField(
                    "rulebookDescription",
                    BindingFlags.Instance | BindingFlags.NonPublic
                );

            memorialDescriptionField?
                .SetValue(
                    memorialInfo,
                    "For every two sacrifices made, [creature] adds a Puppet to your hand."
                );

            MemorialAbility =
                AbilityManager.Add(
                    "GALROVIA",
                    memorialInfo,
                    typeof(MemorialBehaviour),
                    memorialTexture
                );

            AbilityInfo puppetInfo =
                ScriptableObject.CreateInstance<AbilityInfo>();

            // The name and rulebook name are Puppet Sad, while the types and fields that refer to
            // it use SorrowPuppet.
            puppetInfo.name = "Puppet Sad";
            puppetInfo.rulebookName = "Puppet Sad";
            puppetInfo.metaCategories =
                new System.Collections.Generic.List<AbilityMetaCategory>
                {
                    AbilityMetaCategory.Part1Rulebook
                };
            puppetInfo.powerLevel = 2;
            puppetInfo.opponentUsable = false;

            var puppetTexture =
                TextureHelper.GetImageAsTexture(
                    "GalroVia_Puppet_Sad.png",
                    FilterMode.Point
                );

            FieldInfo puppetDescriptionField =
                typeof(AbilityInfo).GetField(
                    "rulebookDescription",
                    BindingFlags.Instance | BindingFlags.NonPublic
                );

            puppetDescriptionField?
                .SetValue(
                    puppetInfo,
                    "When an ally is about to die, [creature] dies in its place."
                );

            SorrowPuppetAbility =
                AbilityManager.Add(
                    "GALROVIA",
                    puppetInfo,
                    typeof(SorrowPuppetBehaviour),
                    puppetTexture
                );
        }
    }
}
