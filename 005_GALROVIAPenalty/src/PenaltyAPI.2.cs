/*
 * Builds and registers the Penalty card ability with the Inscryption API. An AbilityInfo is filled
 * in with rulebook text, category, power level and icons. It is then passed with PenaltyBehaviour
 * to AbilityManager.Add, and the returned entry is kept in a static field. Init must run before
 * any card with the ability resolves, because PenaltyBehaviour reads its Id from that field.
 */
using System.Reflection;
using DiskCardGame;
using InscryptionAPI.Card;
using InscryptionAPI.Helpers;
using UnityEngine;

namespace GALROVIA.Penalty
{
    public static class PenaltyAPI
    {
        /// <summary>
        /// Stays null until Init has run; Plugin checks it after Init, and PenaltyBehaviour takes
        /// its Ability Id from it.
        /// </summary>
        public static AbilityManager.FullAbility ability;

        public static void Init()
        {
            AbilityInfo info = ScriptableObject.CreateInstance<AbilityInfo>();
            info.name = "Penalty";
            info.rulebookName = "Penalty";
            info.metaCategories = new System.Collections.Generic.List<AbilityMetaCategory>
            {
                AbilityMetaCategory.Part1Modular
            };
            info.powerLevel = -2;
            info.opponentUsable = false;
            info.canStack = false;

            Texture image = TextureHelper.GetImageAsTexture("GalroVia_Penalty.png", FilterMode.Point);
            Texture2D pixel = TextureHelper.GetImageAsTexture("GalroVia_Penalty_px.png", FilterMode.Point);
            // The sprite covers the whole pixel texture, with its pivot at the centre.
            info.pixelIcon = Sprite.Create(
                pixel,
                new Rect(0f, 0f, pixel.width, pixel.height),
                new Vector2(0.5f, 0.5f)
            );

            // The description field is non-public, so it is set by reflection; if the lookup
            // returns null, the ability is registered with no description text.
            var rdField = typeof(AbilityInfo).GetField("rulebookDescription", BindingFlags.Instance | BindingFlags.NonPublic);
            if (rdField != null)
            {
                rdField.SetValue(info, "When [creature] is played, its owner takes 1 damage.");
            }

            // The "GALROVIA" guid plus the ability name identify the ability; PenaltyBehaviour is
            // attached to cards that carry it.
            ability = AbilityManager.Add(
                "GALROVIA",
                info,
                typeof(PenaltyBehaviour),
                image
            );
        }
    }
}
