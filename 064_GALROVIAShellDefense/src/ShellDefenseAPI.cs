/*
 * Builds the Shell Defense AbilityInfo, loads its point-filtered icon, sets its rulebook text
 * through reflection and registers it under the GALROVIA prefix with ShellDefenseBehaviour. Init
 * must run before any behaviour reads Ability.
 */
using System.Collections.Generic;
using System.Reflection;
using DiskCardGame;
using InscryptionAPI.Card;
using InscryptionAPI.Helpers;
using UnityEngine;

namespace GALROVIA.ShellDefense
{
    public static class ShellDefenseAPI
    {
        /// <summary>
        /// Null until Init runs; its Id is what ShellDefenseBehaviour reports as its Ability.
        /// </summary>
        public static AbilityManager.FullAbility ability;

        public static void Init()
        {
            AbilityInfo info = ScriptableObject.CreateInstance<AbilityInfo>();
            info.name = "Shell Defense";
            info.rulebookName = "Shell Defense";
            info.metaCategories = new List<AbilityMetaCategory> { AbilityMetaCategory.Part1Rulebook };
            info.powerLevel = 3;
            info.opponentUsable = false;
            info.canStack = false;

            Texture icon = TextureHelper.GetImageAsTexture("GalroVia_Shell_Defense.png", FilterMode.Point);

            // The rulebook description is set through a non-public instance field.
            FieldInfo descField = typeof(AbilityInfo).GetField(
                "rulebookDescription",
                BindingFlags.NonPublic | BindingFlags.Instance);

            // If that field is not found, the ability is still registered, just without
            // description text.
            if (descField != null)
                descField.SetValue(info, "When [creature] would take 1 damage, prevent it and deal 1 damage to the attacker.");

            ability = AbilityManager.Add(
                "GALROVIA",
                info,
                typeof(ShellDefenseBehaviour),
                icon);
        }
    }
}
