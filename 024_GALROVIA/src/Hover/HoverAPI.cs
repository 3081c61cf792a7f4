/*
 * Registers the Hover sigil as a clickable ability backed by HoverBehaviour and sets its rulebook
 * text by reflection. It then adds the ability's id to the learned abilities in the saved
 * progression data. HoverAbility keeps the registered id for other code to read.
 */
using System.Collections.Generic;   // 方法（列表）需要
using UnityEngine;      // 类型（不含 Sprite/Texture）需要
using DiskCardGame;
using InscryptionAPI.Card;
using InscryptionAPI.Helpers;
using System.Reflection;

namespace GALROVIA.Hover
{
    public static class HoverAPI
    {
        public static AbilityManager.FullAbility ability;

        public static DiskCardGame.Ability HoverAbility;

        public static void Init()
        {
            AbilityInfo info = ScriptableObject.CreateInstance<AbilityInfo>();

            info.name = "Hover";
            info.rulebookName = "Hover";

            info.metaCategories = new List<AbilityMetaCategory>
            {
                AbilityMetaCategory.Part1Rulebook,
                AbilityMetaCategory.Part1Modular
            };

            info.powerLevel = 1;
            info.opponentUsable = false;
            info.canStack = false;

            // Setting activated makes the sigil respond to clicks, which is what leads to
            // HoverBehaviour.Activate.
            info.activated = true;

            Texture icon = TextureHelper.GetImageAsTexture(
                "GalroVia_Hover.png",
                FilterMode.Point);

            var field = typeof(AbilityInfo).GetField("rulebookDescription", BindingFlags.Instance | BindingFlags.NonPublic);
            // If the non-public field cannot be found, the sigil registers without rulebook text.
            if (field != null)
            {
                field.SetValue(
                    info,
                    "When you click [creature], toggle its Airborne ability.");
            }

            ability = AbilityManager.Add(
                "GALROVIA",
                info,
                typeof(HoverBehaviour),
                icon);

            HoverAbility = ability.Id;

            // The contains check keeps the learned list free of duplicates if Init runs more than
            // once.
            if (!ProgressionData.Data.learnedAbilities.Contains(ability.Id))
            {
                ProgressionData.Data.learnedAbilities.Add(ability.Id);
            }
        }
    }
}
