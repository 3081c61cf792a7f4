/*
 * Registers the Opportunist Strike ability with AbilityManager under the GALROVIA prefix. Init
 * gives it an icon, an optional pixel icon, meta categories and rulebook text, and adds its id to
 * the save's learned abilities. OpportunistStrikeBehaviour only maps itself to the registered id
 * and overrides no triggers.
 */
using DiskCardGame;
using HarmonyLib;
using InscryptionAPI.Card;
using InscryptionAPI.Helpers;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace GALROVIA.OpportunistStrike
{
    public class OpportunistStrikeAPI
    {
        public static AbilityManager.FullAbility ability;
        public static void Init()
        {
            AbilityInfo info = ScriptableObject.CreateInstance<AbilityInfo>();
            info.name = "Opportunist Strike";
            info.rulebookName = "Opportunist Strike";
            info.powerLevel = 4;
            info.opponentUsable = true;
            info.canStack = false;

            // 加载图标
            Texture2D tex = TextureHelper.GetImageAsTexture("GalroVia_OpportunistStrike.png");
            Texture2D pixelTex = TextureHelper.GetImageAsTexture("GalroVia_OpportunistStrike_px.png");
            if (pixelTex != null)
                info.pixelIcon = Sprite.Create(pixelTex,
                    new Rect(0, 0, pixelTex.width, pixelTex.height),
                    new Vector2(0.5f, 0.5f));
            // The behaviour reads its id from the returned FullAbility, so Init must run before
            // any card with this ability is handled.
            ability = AbilityManager.Add("GALROVIA", info, typeof(OpportunistStrikeBehaviour), tex);
            info.metaCategories = new List<AbilityMetaCategory>
            {
                AbilityMetaCategory.Part1Modular, AbilityMetaCategory.GrimoraRulebook,
            };
            var rulebookDescField = typeof(AbilityInfo).GetField("rulebookDescription",
                System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
            if (rulebookDescField != null)
                rulebookDescField.SetValue(info, "When [creature] attacks, if the target is empty, it attacks one additional time; otherwise, the attack is prevented.");
            // Guarded so repeated Init calls do not duplicate the id in the learned list.
            if (!ProgressionData.Data.learnedAbilities.Contains(ability.Id))
            {
                ProgressionData.Data.learnedAbilities.Add(ability.Id);
            }
        }
    }

    public class OpportunistStrikeBehaviour : AbilityBehaviour
    {
        /// <summary>
        /// Reads the id from the static field each time; the access throws if Init has not yet set
        /// ability.
        /// </summary>
        public override Ability Ability => OpportunistStrikeAPI.ability.Id;
    }
}
