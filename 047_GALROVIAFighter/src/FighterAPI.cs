/*
 * Builds the rulebook entry for the Fighter ability and registers it with FighterBehaviour as its
 * trigger logic. The registration result goes into a static field. FighterBehaviour reads its Id,
 * so Init must run before any card with the ability is resolved.
 */
using System.IO;
using System.Reflection;
using DiskCardGame;
using InscryptionAPI.Card;
using InscryptionAPI.Helpers;
using UnityEngine;

namespace GALROVIA.Fighter
{
    /// <summary>
    /// Registers the Fighter ability with the custom-ability pipeline.
    /// </summary>
    public static class FighterAPI
    {
        /// <summary>
        /// Holds the registered ability; it stays null until Init has run.
        /// </summary>
        public static AbilityManager.FullAbility ability;

        public static void Init()
        {
            var info = ScriptableObject.CreateInstance<AbilityInfo>();
            info.name = "Fighter";
            info.rulebookName = "Fighter";
            info.metaCategories = new System.Collections.Generic.List<AbilityMetaCategory>
            {
                AbilityMetaCategory.Part1Rulebook,
                AbilityMetaCategory.Part1Modular
            };
            info.powerLevel = 3;
            info.opponentUsable = true;
            info.canStack = false;

            Texture abilityTex = TextureHelper.GetImageAsTexture("GalroVia_Fighter.png");
            Texture2D pixelTex = TextureHelper.GetImageAsTexture("GalroVia_Fighter_px.png");
            // If the pixel image is not found, no pixel icon is set and registration still goes
            // ahead.
            if (pixelTex != null)
            {
                info.pixelIcon = Sprite.Create(
                    pixelTex,
                    new Rect(0, 0, pixelTex.width, pixelTex.height),
                    new Vector2(0.5f, 0.5f)
                );
            }
            // The description is written by reflection as a non-public instance field; if no such
            // field exists, the entry is left without description text.
            var rbField = typeof(AbilityInfo).GetField("rulebookDescription", BindingFlags.NonPublic | BindingFlags.Instance);
            if (rbField != null)
            {
                rbField.SetValue(info, "When [creature] kills another creature, randomly gain 1 Power or 2 Health.");
            }

            // Registers the ability under the "GALROVIA" prefix with its main texture.
            ability = AbilityManager.Add("GALROVIA", info, typeof(FighterBehaviour), abilityTex);
        }
    }
}
