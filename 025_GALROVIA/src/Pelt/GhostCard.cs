/*
 * Swaps a card's stats-layer material for a per-card copy of a ghost material loaded from an asset
 * bundle, and can swap it back. Two dictionaries keyed by PlayableCard hold, for each ghosted
 * card, the material it had before and its ghost copy. Apply creates the pair, Refresh re-assigns
 * the ghost copy, Remove restores the original and discards the copy, and Forget discards the copy
 * without restoring. SyncRenderTexture keeps both materials showing the card's latest texture, and
 * IsApplied reports whether the ghost copy is the material in use.
 */
using System;
using System.Collections.Generic;
using System.IO;
using BepInEx;
using UnityEngine;
using DiskCardGame;

namespace GALROVIA.Pelt
{
    /// <summary>
    /// 使用资源包材质管理卡牌的鬼魂效果
    /// 事件驱动设计：Apply/Refresh/Remove
    /// </summary>
    public static class GhostCard
    {
        /// <summary>
        /// An entry stays until Remove or Forget is called for that card.
        /// </summary>
        private static readonly Dictionary<PlayableCard, Material> originalMaterials = new Dictionary<PlayableCard, Material>();
        private static readonly Dictionary<PlayableCard, Material> ghostMaterials = new Dictionary<PlayableCard, Material>();
        /// <summary>
        /// The bundle and its base material are loaded lazily and kept in static fields; every
        /// ghost copy is cloned from the base material.
        /// </summary>
        private static AssetBundle ghostBundle;
        private static Material ghostBaseMaterial;

        private static string BundlePath
        {
            get { return Path.Combine(Paths.PluginPath, "GALROVIA_DLC", "GALROVIA_Card", "galrovia_ghost"); }
        }

        /// <summary>
        /// Returns true once the base material is cached. If the file is missing, each call
        /// retries. If the bundle loads but lacks the material, the bundle is kept and only the
        /// asset lookup is retried.
        /// </summary>
        private static bool LoadGhostBundle()
        {
            if (ghostBaseMaterial != null) return true;

            if (ghostBundle == null)
            {
                if (!File.Exists(BundlePath))
                    return false;

                ghostBundle = AssetBundle.LoadFromFile(BundlePath);
                if (ghostBundle == null)
                    return false;
            }

            ghostBaseMaterial = ghostBundle.LoadAsset<Material>("assets/ghostcard_material.mat");
            if (ghostBaseMaterial == null)
                return false;

               return true;
        }

        /// <summary>
        /// 同步纹理到 ghost 材质（由渲染系统调用）
        /// </summary>
        public static void SyncRenderTexture(PlayableCard card, Texture tex, bool emission)
        {
            if (card == null || tex == null) return;

            Material ghostMat;
            // A card never passed to Apply has no entry and is left alone.
            if (!ghostMaterials.TryGetValue(card, out ghostMat))
                return;

            if (ghostMat == null)
                return;

            // 更新 ghost 材质
            if (emission)
            {
                if (ghostMat.HasProperty("_EmissionMap"))
                    ghostMat.SetTexture("_EmissionMap", tex);
            }
            else
            {
                if (ghostMat.HasProperty("_MainTex"))
                    ghostMat.SetTexture("_MainTex", tex);
            }

            // 同时更新原始材质（如果存在）
            Material originalMat;
            // Writing the same texture into the saved original means Remove later restores a
            // material that shows the current render, not the one captured when Apply ran.
            if (originalMaterials.TryGetValue(card, out originalMat))
            {
                if (originalMat != null)
                {
                    if (emission)
                    {
                        if (originalMat.HasProperty("_EmissionMap"))
                            originalMat.SetTexture("_EmissionMap", tex);
                    }
                    else
                    {
                        if (originalMat.HasProperty("_MainTex"))
                            originalMat.SetTexture("_MainTex", tex);
                    }
                }
            }
        }

        /// <summary>
        /// 应用 ghost 效果到卡牌（只在状态改变时调用）
        /// </summary>
        public static void Apply(PlayableCard card)
        {
            if (card == null) return;
            if (card.StatsLayer == null) return;

            // 如果已经应用过，直接复用，避免每帧换新材质
            Material existingGhost;
            // A cached copy is reused rather than cloned again. An entry whose material has been
            // destroyed compares equal to null under Unity's equality, so it is dropped and a
            // fresh copy is built below.
            if (ghostMaterials.TryGetValue(card, out existingGhost))
            {
                if (existingGhost == null)
                {
                    ghostMaterials.Remove(card);
                }
                else
                {
                    if (card.StatsLayer.Material != existingGhost)
                        card.StatsLayer.Material = existingGhost;
                    return;
                }
            }

            // 保存原始材质
            if (card.StatsLayer.Material == null)
                return;

            // If the material is null or the bundle can't load, the card is left unchanged and
            // nothing is recorded, so IsApplied stays false for it.
            if (!LoadGhostBundle())
                return;

            Material originalMat = card.StatsLayer.Material;
            if (originalMat == null)
                return;

            // 创建一份 ghost 材质来安全地修改
            Material ghostMat = new Material(ghostBaseMaterial);
            // The clone starts with the bundle's textures. The card's main and emission textures
            // are copied over when both shaders expose the property and the card has that texture
            // set.
            if (originalMat.HasProperty("_MainTex") && ghostMat.HasProperty("_MainTex"))
            {
                Texture mainTex = originalMat.GetTexture("_MainTex");
                if (mainTex != null)
                    ghostMat.SetTexture("_MainTex", mainTex);
            }
            if (originalMat.HasProperty("_EmissionMap") && ghostMat.HasProperty("_EmissionMap"))
            {
                Texture emissionMap = originalMat.GetTexture("_EmissionMap");
                if (emissionMap != null)
                    ghostMat.SetTexture("_EmissionMap", emissionMap);
            }

            // 存储映射
            originalMaterials[card] = originalMat;
            // The original is recorded before the swap so Remove can put it back.
            ghostMaterials[card] = ghostMat;

            // 应用
            card.StatsLayer.Material = ghostMat;
        }

        /// <summary>
        /// 刷新 ghost 效果（确保材质引用正确）
        /// </summary>
        public static void Refresh(PlayableCard card)
        {
            // Only re-assigns an existing ghost copy and never creates one, so Apply must run
            // first.
            if (card == null) return;

            Material ghostMat;
            if (!ghostMaterials.TryGetValue(card, out ghostMat))
                return;

            if (ghostMat == null)
                return;

            if (card.StatsLayer == null)
                return;

            // 确保材质设置正确
            if (card.StatsLayer.Material != ghostMat)
                card.StatsLayer.Material = ghostMat;
        }

        /// <summary>
        /// 移除 ghost 效果，恢复原始材质（只在条件不满足时调用）
        /// </summary>
        public static void Remove(PlayableCard card)
        {
            if (card == null) return;

            Material originalMat;
            // Either lookup may miss and leave its local null; each step below then does nothing,
            // so Remove on a card that was never ghosted changes nothing.
            originalMaterials.TryGetValue(card, out originalMat);

            Material ghostMat;
            ghostMaterials.TryGetValue(card, out ghostMat);

            // 恢复原始材质
            if (card.StatsLayer != null && originalMat != null)
            {
                card.StatsLayer.Material = originalMat;
            }

            // 销毁 ghost 材质
            if (ghostMat != null)
                UnityEngine.Object.Destroy(ghostMat);

            // 清理映射
            originalMaterials.Remove(card);
            ghostMaterials.Remove(card);
        }

        /// <summary>
        /// 检查卡牌是否已应用 ghost 效果
        /// </summary>
        public static bool IsApplied(PlayableCard card)
        {
            if (card == null) return false;

            Material ghostMat;
            if (!ghostMaterials.TryGetValue(card, out ghostMat))
                return false;

            if (ghostMat == null)
                return false;

            if (card.StatsLayer == null)
                return false;

            // Returns false when something else has since replaced the stats-layer material, even
            // though the ghost copy is still recorded.
            return card.StatsLayer.Material == ghostMat;
        }

        /// <summary>
        /// 获取卡牌的 ghost 材质实例
        /// </summary>
        public static Material GetGhostMaterial(PlayableCard card)
        {
            if (card == null) return null;

            Material ghostMat;
            if (ghostMaterials.TryGetValue(card, out ghostMat))
                return ghostMat;

            return null;
        }

        /// <summary>
        /// 清理卡牌的 ghost 材质（不恢复原始材质）
        /// </summary>
        public static void Forget(PlayableCard card)
        {
            // Unlike Remove, this leaves the stats layer with whatever material it holds now; only
            // the recorded ghost copy is destroyed and both entries are dropped.
            if (card == null) return;

            Material ghostMat;
            if (ghostMaterials.TryGetValue(card, out ghostMat))
            {
                if (ghostMat != null)
                    UnityEngine.Object.Destroy(ghostMat);
            }
            originalMaterials.Remove(card);
            ghostMaterials.Remove(card);
        }
    }
}
