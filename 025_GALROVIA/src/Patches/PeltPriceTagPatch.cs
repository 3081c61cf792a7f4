/*
 * Lets the pelt trader show price tags for prices above 20. For such a price, the prefix first
 * makes sure the sequencer's tag texture array has 41 slots, filling slots 21 to 40 from numbered
 * image files. It then builds and animates the tag itself and skips the game's method. For a price
 * of 20 or less, or when any step fails, it returns true so the game's method runs instead. The
 * extended array is written back to the sequencer, so later calls on the same sequencer find it
 * already extended.
 */
using System;
using System.Linq;
using System.Reflection;
using HarmonyLib;
using UnityEngine;
using Pixelplacement;
using DiskCardGame;
using InscryptionAPI.Helpers;

namespace GALROVIA.Patches
{
    /// <summary>
    /// 皮毛价格标签 Harmony 补丁
    /// 解决当卡牌价格 >= 21 时价格标签不显示的问题
    /// 通过替换 pricetagTextures 数组添加 21-40 的数字贴图
    /// </summary>
    [HarmonyPatch]
    public static class PeltPriceTagPatch
    {
        /// <summary>
        /// Highest price with its own texture; the extended array has MAX_PRICE + 1 slots, so a
        /// price indexes it directly.
        /// </summary>
        private const int MAX_PRICE = 40;

        private static readonly FieldInfo PricetagTexturesField =
            AccessTools.Field(typeof(BuyPeltsSequencer), "pricetagTextures");

        private static readonly FieldInfo PricetagPrefabField =
            AccessTools.Field(typeof(BuyPeltsSequencer), "pricetagPrefab");

        // 补丁 AddPricetagToCard 方法来支持更高价格
        [HarmonyPatch(typeof(BuyPeltsSequencer), "AddPricetagToCard")]
        [HarmonyPrefix]
        private static bool AddPricetagToCardPrefix(BuyPeltsSequencer __instance, SelectableCard __0, int __1, float __2)
        {
            int price = __1;

            // 价格范围 0-20 使用原版方法
            if (price <= 20)
                return true;

            // 确保价格贴图数组已扩展
            if (!EnsurePriceTextures(__instance))
                return true; // 回退到原版

            // 价格超过最大贴图范围时使用 40 的贴图
            int textureIndex = Math.Min(price, MAX_PRICE);

            // 获取预制体
            GameObject pricetagPrefab = PricetagPrefabField != null
                ? PricetagPrefabField.GetValue(__instance) as GameObject
                : null;
            if (pricetagPrefab == null)
            {
                Debug.LogError("[GALROVIA] 找不到 pricetagPrefab");
                return true; // 回退到原版
            }

            // 获取贴图数组
            Texture[] textures = PricetagTexturesField.GetValue(__instance) as Texture[];
            if (textures == null || textureIndex >= textures.Length || textures[textureIndex] == null)
            {
                Debug.LogError("[GALROVIA] 价格标签贴图无效：" + textureIndex +
                    "，数组长度：" + (textures == null ? -1 : textures.Length));
                return true; // 回退到原版
            }

            GameObject gameObject = UnityEngine.Object.Instantiate(pricetagPrefab);
            gameObject.transform.SetParent(__0.transform);
            gameObject.transform.localPosition = new Vector3(-0.4f + UnityEngine.Random.value * 0.1f, 0.95f, -0.03f);
            gameObject.transform.localEulerAngles = new Vector3(-90f, -90f, 90f);
            gameObject.name = "pricetag";

            Renderer rend = gameObject.GetComponentInChildren<Renderer>();
            if (rend == null)
            {
                // Destroys the unfinished tag so it doesn't stay on the card when the game's
                // method takes over.
                UnityEngine.Object.Destroy(gameObject);
                return true;
            }

            rend.material.mainTexture = textures[textureIndex];
            // Tilts the tag to a random angle between -80 and -100 degrees over 0.25 s, starting
            // after the delay the caller passed.
            Tween.LocalRotation(
                gameObject.transform,
                new Vector3(-80f + UnityEngine.Random.value * -20f, -90f, 90f),
                0.25f,
                __2,
                Tween.EaseOut,
                Tween.LoopType.None,
                null,
                null,
                true
            );

            return false; // 跳过原版方法
        }

        private static bool EnsurePriceTextures(BuyPeltsSequencer instance)
        {
            if (PricetagTexturesField == null)
            {
                Debug.LogError("[GALROVIA] 找不到 pricetagTextures");
                return false;
            }

            Texture[] original = PricetagTexturesField.GetValue(instance) as Texture[];
            if (original == null || original.Length == 0)
            {
                Debug.LogError("[GALROVIA] 原版价格贴图为空");
                return false;
            }

            // The array counts as extended only if it is long enough and slots 21 to 40 are all
            // filled.
            bool alreadyExtended = original.Length > MAX_PRICE;
            if (alreadyExtended)
            {
                for (int i = 21; i <= MAX_PRICE; i++)
                {
                    if (original[i] == null)
                    {
                        alreadyExtended = false;
                        break;
                    }
                }
            }

            if (alreadyExtended)
                return true;

            Texture[] expanded = new Texture[MAX_PRICE + 1];
            // Copies at most 41 entries, so prices 0 to 20 keep the game's textures and any
            // entries past index 40 are dropped.
            Array.Copy(original, expanded, Math.Min(original.Length, expanded.Length));

            for (int price = 21; price <= MAX_PRICE; price++)
            {
                // Keeps any texture already present and loads from file only for empty slots, e.g.
                // "27.png" for price 27.
                if (expanded[price] != null)
                    continue;

                Texture t = TextureHelper.GetImageAsTexture(price.ToString() + ".png");
                if (t == null)
                {
                    Debug.LogError("[GALROVIA] 价格图片加载失败：" + price + ".png");
                    // Returns before SetValue, so the textures loaded so far are discarded and the
                    // next call starts loading again.
                    return false;
                }

                expanded[price] = t;
            }

            PricetagTexturesField.SetValue(instance, expanded);
            return true;
        }
    }
}
