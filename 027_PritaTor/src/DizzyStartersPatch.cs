/*
 * After AscensionSaveData.NewRun builds a run with Dizzy Starters active, adds the ability from
 * GALROVIA.Random.RandomAPI.RandomAbility to each eligible card in the new deck. It does this
 * through ModifyCard, so the change stays on the deck's cards.
 */
using DiskCardGame;
using HarmonyLib;
using UnityEngine;
using static PritaTor.ChallengeRegistry;

namespace PritaTor
{
    [HarmonyPatch(typeof(AscensionSaveData), nameof(AscensionSaveData.NewRun))]
    public static class DizzyStartersPatch
    {
        [HarmonyPostfix]
        public static void Postfix(AscensionSaveData __instance)
        {
            if (!__instance.ChallengeIsActive(
                    ChallengeRegistry.DizzyStartersChallengeType))
                return;

            // 安全检查
            if (__instance.currentRun == null ||
                __instance.currentRun.playerDeck == null)
                return;

            // 随机能力
            Ability randomAbility =
                GALROVIA.Random.RandomAPI.RandomAbility;

            // default(Ability) is the enum's zero value. Getting it back means no usable ability
            // was supplied, so the error is logged and the deck is left untouched.
            if (randomAbility == default(Ability))
            {
                Plugin.Log.LogError(
                    "[GalroVia Challenge] Dizzy Starters: Random ability is invalid.");
                return;
            }

            // 遍历玩家牌组
            foreach (var card in __instance.currentRun.playerDeck.Cards)
            {
                // Null entries, Terrain cards and cards that already have the ability are skipped,
                // so each eligible card gets the mod once even if this runs again on the same
                // deck.
                if (card == null)
                    continue;

                // 地形卡免疫
                if (card.HasTrait(Trait.Terrain))
                    continue;

                // 已经有 Random → 不重复添加
                if (card.HasAbility(randomAbility))
                    continue;

                // 创建 Ability Mod
                CardModificationInfo mod =
                    new CardModificationInfo(randomAbility);

                // 添加到牌组中（永久）
                __instance.currentRun.playerDeck.ModifyCard(card, mod);
            }
        }
    }
}
