/*
 * Registers a card ability with the Inscryption API. It builds an AbilityInfo with rulebook name,
 * category, power level and icon, then writes the rulebook description through reflection. It
 * registers the ability with GoreboundBehaviour as the handler type and keeps the returned
 * FullAbility in a static field. Init must run before any GoreboundBehaviour reads that field.
 */
using BepInEx;
using DiskCardGame;
using InscryptionAPI.Card;
using InscryptionAPI.Helpers;
using System.Reflection;
using UnityEngine;

namespace GALROVIA.Gorebound
{
    public static class GoreboundAPI
    {
        /// <summary>
        /// Null until Init runs. GoreboundBehaviour.Ability dereferences it to get the Id.
        /// </summary>
        public static AbilityManager.FullAbility ability;

        public static void Init()
        {
            AbilityInfo info = ScriptableObject.CreateInstance<AbilityInfo>();
            info.name = "Gorebound";
            info.rulebookName = "Gorebound";
            info.metaCategories = new System.Collections.Generic.List<AbilityMetaCategory>
            {
                AbilityMetaCategory.Part1Rulebook
            };
            info.powerLevel = 4;
            info.opponentUsable = false;
            Texture icon = TextureHelper.GetImageAsTexture("GalroVia_Gorebound.png");
            // The description goes into a non-public instance field found by name. If the lookup
            // returns null, the ability is still registered, just without description text.
            FieldInfo descField = typeof(AbilityInfo).GetField(
                "rulebookDescription",
                BindingFlags.NonPublic | BindingFlags.Instance);
            if (descField != null)
            {
                descField.SetValue(info,
                    "When [creature] sacrifices another creature, " +
                    "it gains 1 Power and 1 Health for each tribe that sacrificed creature has.");
            }
            ability = AbilityManager.Add("GALROVIA", info, typeof(GoreboundBehaviour), icon);
        }
    }
}
