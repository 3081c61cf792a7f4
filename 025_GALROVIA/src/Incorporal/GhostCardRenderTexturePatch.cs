/*
 * After RenderStatsLayer assigns a copied render texture, this looks up the layer's PlayableCard
 * by reflection. Only while that card's ghost material is in use does it forward the texture to
 * GhostCard, so the ghost material shows it too.
 */
using HarmonyLib;
using DiskCardGame;
using UnityEngine;
using GALROVIA.Pelt;

namespace GALROVIA.Incorporal
{
    [HarmonyPatch(typeof(RenderStatsLayer), "AssignCopiedRenderTexture")]
    public static class GhostCardRenderTexturePatch
    {
        [HarmonyPostfix]
        private static void Postfix(RenderStatsLayer __instance, Texture tex, bool emission)
        {
            if (__instance == null || tex == null) return;

            // 尝试获取 PlayableCard
            PlayableCard card = AccessTools.Property(typeof(RenderStatsLayer), "PlayableCard")
                ?.GetValue(__instance, null) as PlayableCard;
            if (card == null) return;

            // 只处理已应用幽灵材质的卡牌
            if (!GhostCard.IsApplied(card)) return;

            // 同步纹理到 ghost 材质
            GhostCard.SyncRenderTexture(card, tex, emission);
        }
    }
}
