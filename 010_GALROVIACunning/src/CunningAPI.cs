using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Reflection;
using UnityEngine;
using DiskCardGame;
using InscryptionAPI;
using InscryptionAPI.Card;
using InscryptionAPI.Helpers;
using GALROVIA.Cunning;

namespace GALROVIA.Cunning
{
    /// <summary>
    /// Cunning - sigil that gives power bonus based on enemy's sigil count
    /// </summary>
    public static class CunningAPI
    {
        // The registered ability; the behaviour reads its Id.
        public static AbilityManager.FullAbility ability;

        /// <summary>
        /// Must run before any card asks CunningBehaviour for its Ability, since that getter reads
        /// the field set here.
        /// </summary>
        public static void Init()
        {
            AbilityInfo info = ScriptableObject.CreateInstance<AbilityInfo>();
            info.name = "Cunning"; //internal name

            info.rulebookName = "Cunning";

            //Set abilities as part of specific mettaCategories - this decides how it's categorized in the Rulebook
            info.metaCategories = new List<AbilityMetaCategory> {
                AbilityMetaCategory.Rulebook,
                AbilityMetaCategory.PixelRulebook
            };

            info.powerLevel = 2;
            info.opponentUsable = true;

            // Load texture and sprite directly
            Texture iconTexture = TextureHelper.GetImageAsTexture("GalroVia_Cunning.png", FilterMode.Point);
            Texture2D pixelTexture = TextureHelper.GetImageAsTexture("GalroVia_Cunning_px.png", FilterMode.Point);
            info.pixelIcon = Sprite.Create(pixelTexture, new Rect(0, 0, pixelTexture.width, pixelTexture.height), new Vector2(0.5f, 0.5f));

            // Set rulebookDescription using reflection since it's a field
            var descField = typeof(AbilityInfo).GetField("rulebookDescription",
                System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
            // If the lookup finds nothing, the ability still registers, only without rulebook
            // text.
            if (descField != null)
            {
                descField.SetValue(info, "When there is a creature opposite [creature], [creature] gains Power equal to the number of sigils on that creature.");
            }

            // Needs the info fully filled in first, and must come before the learned check, which
            // uses the Id assigned here. The pixel texture is used only for pixelIcon; this
            // texture is the main icon.
            ability = AbilityManager.Add(
                    "GALROVIA",
                    info,
                    typeof(CunningBehaviour),
                    iconTexture
            );

            // Add to learned abilities if not already present
            if (!ProgressionData.Data.learnedAbilities.Contains(ability.Id))
            {
                // The check keeps repeated loads from adding the same Id twice.
                ProgressionData.Data.learnedAbilities.Add(ability.Id);
            }
        }
    }
}
