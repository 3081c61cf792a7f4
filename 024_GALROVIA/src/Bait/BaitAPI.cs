/*
 * Builds the Bait ability and registers it with BaitBehaviour and its icon. It then sets the
 * rulebook categories and the private description on the registered info, and adds its Id to the
 * learned abilities list.
 */
using HarmonyLib;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using DiskCardGame;
using InscryptionAPI.Card;
using InscryptionAPI;
using InscryptionAPI.Helpers;

namespace GALROVIA.Bait
{
    /// <summary>
    /// Registers Bait. The icon comes from GalroVia_Bait.png.
    /// </summary>
    public class BaitAPI
    {
        /// <summary>
        /// Null until Init runs; BaitBehaviour's Ability property reads its Id.
        /// </summary>
        public static AbilityManager.FullAbility ability;

        public static void Init()
        {
            var rawAbilityInfo = ScriptableObject.CreateInstance<AbilityInfo>();
            rawAbilityInfo.name = "Bait";
            rawAbilityInfo.rulebookName = "Bait";
            rawAbilityInfo.powerLevel = 1;
            // Unlike the other abilities here, Bait is usable by the opponent, and BaitBehaviour
            // chooses the defending side from the card's owner.
            rawAbilityInfo.opponentUsable = true;
            rawAbilityInfo.canStack = false;
            var abilityIcon = TextureHelper.GetImageAsTexture("GalroVia_Bait.png");
            ability = AbilityManager.Add(
                "GALROVIA",
                rawAbilityInfo,
                typeof(BaitBehaviour),
                abilityIcon
            );
            rawAbilityInfo.metaCategories = new List<AbilityMetaCategory> { AbilityMetaCategory.Part1Rulebook, AbilityMetaCategory.Part1Modular };
            var rulebookDescField = typeof(AbilityInfo).GetField("rulebookDescription", BindingFlags.NonPublic | BindingFlags.Instance);
            if (rulebookDescField != null)
            {
                rulebookDescField.SetValue(rawAbilityInfo, "When [creature] attacks an empty space, the first opposing creature able to block moves to that space.");
            }
            // Reads BaitAPI.ability.Id, so this must come after AbilityManager.Add; the Contains
            // check avoids duplicate entries.
            if (!ProgressionData.Data.learnedAbilities.Contains(BaitAPI.ability.Id))
            {
                ProgressionData.Data.learnedAbilities.Add(BaitAPI.ability.Id);
            }
        }
    }
}
