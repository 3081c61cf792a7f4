/*
 * Builds and registers the Fragile sigil. An AbilityInfo is filled with rulebook data and icons
 * loaded from the named image files, then AbilityManager.Add ties it to FragileBehaviour. Init
 * must run before any FragileBehaviour reads ability.Id, since both static fields stay unset until
 * then.
 */
using System.Collections.Generic;   // 方法（列表）需要
using UnityEngine;      // 类型（不含 Sprite/Texture）需要
using DiskCardGame;
using InscryptionAPI.Card;
using InscryptionAPI.Helpers;
using System.Reflection;

namespace GALROVIA.Fragile
{
    public static class FragileAPI
    {
        public static AbilityManager.FullAbility ability;

        public static DiskCardGame.Ability FragileAbility;

        public static void Init()
        {
            AbilityInfo info = ScriptableObject.CreateInstance<AbilityInfo>();

            info.name = "Fragile";
            info.rulebookName = "Fragile";

            info.metaCategories = new List<AbilityMetaCategory>
            {
                AbilityMetaCategory.Part1Rulebook
            };

            // 数值越小威胁越低
            info.powerLevel = -3;

            // AI 永远不会用这张牌上的 Sigil
            info.opponentUsable = false;

            info.canStack = false;

            Texture icon = TextureHelper.GetImageAsTexture(
                "GalroVia_Fragile.png",
                FilterMode.Point);

            // The pixel icon is optional: when the image load returns null, pixelIcon is left
            // unset and registration still goes ahead.
            Texture2D pixelTex = TextureHelper.GetImageAsTexture(
                "GalroVia_Fragile_px.png",
                FilterMode.Point);

            if (pixelTex != null)
            {
                info.pixelIcon = Sprite.Create(
                    pixelTex,
                    new Rect(0f, 0f, pixelTex.width, pixelTex.height),
                    new Vector2(0.5f, 0.5f));
            }

            // rulebookDescription is not public, so it is written by reflection; if the field
            // cannot be found, the sigil registers with no description text.
            var field = typeof(AbilityInfo)
                .GetField("rulebookDescription",
                          BindingFlags.Instance | BindingFlags.NonPublic);

            if (field != null)
            {
                field.SetValue(
                    info,
                    "When [creature] takes damage, it perishes.");
            }

            ability = AbilityManager.Add(
                "GALROVIA",
                info,
                typeof(FragileBehaviour),
                icon);

            FragileAbility = info.ability;
        }
    }
}
