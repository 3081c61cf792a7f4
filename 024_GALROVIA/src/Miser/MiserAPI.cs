/*
 * Registers the Miser sigil as a clickable ability, tied to MiserBehaviour, with rulebook text
 * written by reflection into the non-public rulebookDescription field. It also adds the id to the
 * learned abilities in the saved progression data. The static ability field that MiserBehaviour
 * reads stays unset until Init runs.
 */
using System.Collections.Generic;   // 方法（列表）需要
using UnityEngine;      // 类型（不含 Sprite/Texture）需要
using DiskCardGame;
using InscryptionAPI.Card;
using InscryptionAPI.Helpers;
using System.Reflection;

namespace GALROVIA.Miser
{
    public static class MiserAPI
    {
        public static AbilityManager.FullAbility ability;

        public static void Init()
        {
            AbilityInfo info = ScriptableObject.CreateInstance<AbilityInfo>();

            info.name = "Miser";
            info.rulebookName = "Miser";

            // 放进规则书可见类别
            info.metaCategories = new List<AbilityMetaCategory>
            {
                AbilityMetaCategory.Part1Rulebook,
                AbilityMetaCategory.Part1Modular
            };

            info.powerLevel = 4;

            // opponentUsable 保持 false 是更安全的默认
            info.opponentUsable = false;

            info.canStack = false;

            // 点击能力必须 activated = true
            info.activated = true;

            // 基础图标：仍然用 Texture（游戏内部要 Texture）
            Texture icon = TextureHelper.GetImageAsTexture("GalroVia_Miser.png", FilterMode.Point);

            var field = typeof(AbilityInfo)
                .GetField("rulebookDescription", BindingFlags.Instance | BindingFlags.NonPublic);

            // Without the field, the sigil registers with no rulebook text.
            if (field != null)
            {
                field.SetValue(info, "When you click this [creature], pay 4 Teeth to gain Death Shield.");
            }

            ability = AbilityManager.Add("GALROVIA", info, typeof(MiserBehaviour), icon);

            // Guarded so repeated Init calls do not add the id twice.
            if (!ProgressionData.Data.learnedAbilities.Contains(ability.Id))
            {
                ProgressionData.Data.learnedAbilities.Add(ability.Id);
            }
        }
    }
}
