/*
 * Registers the Lightning sigil with AbilityManager, tied to LightningBehaviour. It gets a base
 * icon, an optional pixel icon, and rulebook text written by reflection into the non-public
 * rulebookDescription field. The id is then recorded as learned in the saved progression data.
 * Init must set the static ability field before LightningBehaviour reads ability.Id.
 */
using System.Collections.Generic;   // 方法（列表）需要
using UnityEngine;      // 类型（不含 Sprite/Texture）需要
using DiskCardGame;
using InscryptionAPI.Card;
using InscryptionAPI.Helpers;
using System.Reflection;

namespace GALROVIA.Lightning
{
    public static class LightningAPI
    {
        public static AbilityManager.FullAbility ability;

        public static DiskCardGame.Ability LightningAbility;

        public static void Init()
        {
            AbilityInfo info = ScriptableObject.CreateInstance<AbilityInfo>();

            info.name = "Lightning";
            info.rulebookName = "Lightning";

            info.metaCategories = new List<AbilityMetaCategory>
            {
                AbilityMetaCategory.Part1Rulebook,
                AbilityMetaCategory.Part1Modular
            };

            info.powerLevel = 2;
            // Usable by both sides, so opponent cards may carry it too.
            info.opponentUsable = true;
            info.canStack = false;

            Texture icon = TextureHelper.GetImageAsTexture(
                "GALROVIA_Lightning.png",
                FilterMode.Point);

            // 像素图标：如果你有 GALROVIA_Lightning_px.png 就取出来，没有的话就先为 null
            Texture2D pixelTex = TextureHelper.GetImageAsTexture("GALROVIA_Lightning_px.png", FilterMode.Point);
            // When the pixel image is absent, pixelIcon stays unset and registration continues.
            if (pixelTex != null)
            {
                info.pixelIcon = Sprite.Create(
                    pixelTex,
                    new Rect(0f, 0f, pixelTex.width, pixelTex.height),
                    new Vector2(0.5f, 0.5f));
            }

            var field = typeof(AbilityInfo).GetField("rulebookDescription", BindingFlags.Instance | BindingFlags.NonPublic);
            // If the field is missing, the sigil registers without rulebook text.
            if (field != null)
            {
                field.SetValue(
                    info,
                    "At the end of the owner's turn, [creature] moves repeatedly in one direction until it can move no further.");
            }

            ability = AbilityManager.Add(
                "GALROVIA",
                info,
                typeof(LightningBehaviour),
                icon);

            LightningAbility = info.ability;

            // The contains check keeps the learned list free of duplicates on repeated Init calls.
            if (!ProgressionData.Data.learnedAbilities.Contains(ability.Id))
            {
                ProgressionData.Data.learnedAbilities.Add(ability.Id);
            }
        }
    }
}
