/*
 * Registers the Malformed Spikes sigil with AbilityManager under the GALROVIA id, tied to
 * MalformedSpikesBehaviour. It gets a base icon and rulebook text written by reflection into the
 * non-public rulebookDescription field. The id is then added to the learned abilities in the saved
 * progression data. Init must run before MalformedSpikesBehaviour reads the static ability field.
 */
using System.Collections.Generic;   // 方法（列表）需要
using UnityEngine;      // 类型（不含 Sprite/Texture）需要
using DiskCardGame;
using InscryptionAPI.Card;
using InscryptionAPI.Helpers;
using System.Reflection;

namespace GALROVIA.MalformedSpikes
{
    public static class MalformedSpikesAPI
    {
        public static AbilityManager.FullAbility ability;

        public static void Init()
        {
            AbilityInfo info = ScriptableObject.CreateInstance<AbilityInfo>();

            info.name = "Malformed Spikes";
            info.rulebookName = "Malformed Spikes";

            info.metaCategories = new List<AbilityMetaCategory>
            {
                AbilityMetaCategory.Part1Rulebook,
                AbilityMetaCategory.Part1Modular
            };

            info.powerLevel = 3;
            info.opponentUsable = true;
            info.canStack = false;

            // 游戏内部基础图标必须是 Texture
            Texture icon = TextureHelper.GetImageAsTexture(
                "GalroVia_Malformed_Spikes.png",
                FilterMode.Point);

            var field = typeof(AbilityInfo)
                .GetField("rulebookDescription",
                          BindingFlags.Instance | BindingFlags.NonPublic);

            // A missing field leaves the sigil without rulebook text; registration still proceeds.
            if (field != null)
            {
                field.SetValue(info,
                    "When [creature] takes damage, it deals 1 damage to a random opposing creature twice.");
            }

            ability = AbilityManager.Add(
                "GALROVIA",      // 你的模组 ID（和其他卡一致）
                info,
                typeof(MalformedSpikesBehaviour),
                icon);

            // Guarded so repeated Init calls do not add the id twice.
            if (!ProgressionData.Data.learnedAbilities.Contains(ability.Id))
            {
                ProgressionData.Data.learnedAbilities.Add(ability.Id);
            }
        }
    }
}
