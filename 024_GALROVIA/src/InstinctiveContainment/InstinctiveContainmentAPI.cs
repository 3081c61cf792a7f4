/*
 * Registers the Instinctive Containment sigil with AbilityManager, tied to
 * InstinctiveContainmentBehaviour, with rulebook text set by reflection. It then records the id as
 * learned in the saved progression data. The static ability field holds the registration, and both
 * the behaviour's Ability property and the attack patch read it, so Init has to run before either
 * is used.
 */
using System.Collections.Generic;   // 库（集合）需要
using UnityEngine;      // 类型（不含 Sprite/Texture）需要
using DiskCardGame;
using InscryptionAPI.Card;
using InscryptionAPI.Helpers;
using HarmonyLib;
using System.Reflection;

namespace GALROVIA.InstinctiveContainment
{
    public static class InstinctiveContainmentAPI
    {
        public static AbilityManager.FullAbility ability;

        public static void Init()
        {
            AbilityInfo info = ScriptableObject.CreateInstance<AbilityInfo>();

            info.name = "Instinctive Containment";
            info.rulebookName = "Instinctive Containment";

            info.metaCategories = new List<AbilityMetaCategory>
            {
                AbilityMetaCategory.Part1Rulebook,
                AbilityMetaCategory.Part1Modular
            };

            info.powerLevel = 3;
            // Unlike the click sigils, this one may appear on opponent cards, and the attack patch
            // blocks opponent attackers the same way.
            info.opponentUsable = true;
            info.canStack = false;

            // 基础图标：仍然走原版 Texture
            Texture icon = TextureHelper.GetImageAsTexture(
                "GalroVia_InstinctiveContainment.png",
                FilterMode.Point);

            var field = typeof(AbilityInfo)
                .GetField("rulebookDescription",
                          BindingFlags.Instance | BindingFlags.NonPublic);

            if (field != null)
            {
                field.SetValue(
                    info,
                    "When [creature] would attack, it prevents the attack. When it perishes, it attacks once for each attack it prevented.");
            }

            ability = AbilityManager.Add(
                "GALROVIA",
                info,
                typeof(InstinctiveContainmentBehaviour),
                icon);

            // Guarded so repeated Init calls do not add the id twice.
            if (!ProgressionData.Data.learnedAbilities.Contains(ability.Id))
            {
                ProgressionData.Data.learnedAbilities.Add(ability.Id);
            }
        }
    }
}
