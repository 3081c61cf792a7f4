/*
 * Intercepts DrawCreatedCard.CreateDrawnCard when the sigil's owner is an opponent card, so
 * DrawCopy, DrawCopyOnDeath, BeesOnHit and DrawAnt add a card to the opponent's queue rather than
 * a hand. Prefix chooses the card with GetCardToDraw and starts SpawnEnemyCard on the TurnManager.
 * SpawnEnemyCard puts the card into the first free queue slot. When no slot is free, it spawns a
 * throwaway copy and merges that copy's attack, health and new abilities into a randomly chosen
 * queued card of the same name. Player cards and other drawers fall back to the original method,
 * and every exit of SpawnEnemyCard after the opponent lookup removes the pending name.
 */
using HarmonyLib;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using DiskCardGame;
using UnityEngine;

namespace GALROVIA.Patches
{
    [HarmonyPatch]
    public static class EnemyDrawCreatedCardPatch
    {
        /// <summary>
        /// Cards are added here one frame after they are queued, and only for DrawCopyOnDeath and
        /// BeesOnHit draws.
        /// </summary>
        public static HashSet<PlayableCard> PendingOverkillProtection =
            new HashSet<PlayableCard>();

        /// <summary>
        /// Entries are keyed by card name. Two pending draws of the same card share one entry, and
        /// whichever finishes first removes it.
        /// </summary>
        public static HashSet<string> PendingCreateCards =
            new HashSet<string>();

        // =====================================================
        // 防重复合并
        // =====================================================

        public static HashSet<PlayableCard> MergingCards =
            new HashSet<PlayableCard>();

        // =====================================================
        // Prefix
        // =====================================================

        [HarmonyPatch(typeof(DrawCreatedCard), "CreateDrawnCard")]
        [HarmonyPrefix]
        public static bool Prefix(
            DrawCreatedCard __instance)
        {
            // The owner is read through reflection on AbilityBehaviour's Card property.
            PlayableCard owner =
                GetOwnerCard(__instance);

            // 无持有者，原逻辑
            if (owner == null)
                return true;

            // 玩家生物绘制，原逻辑
            if (!owner.OpponentCard)
                return true;

            // Returns null for drawer types other than the four handled below, and the original
            // method then runs.
            CardInfo cardToDraw =
                GetCardToDraw(__instance);

            if (cardToDraw == null)
                return true;

            // 放入等待队列
            PendingCreateCards.Add(
                cardToDraw.name);

            // 启动异步协程
            Singleton<TurnManager>
                .Instance
                .StartCoroutine(
                    SpawnEnemyCard(
                        cardToDraw,

                        // DrawCopyOnDeath 或 BeesOnHit
                        __instance is DrawCopyOnDeath ||
                        __instance is BeesOnHit
                    )
                );

            // 跳过原逻辑
            return false;
        }


        // =====================================================
        // 获取能力持有者
        // =====================================================

        private static PlayableCard GetOwnerCard(
            DrawCreatedCard drawer)
        {
            // Returns null if the drawer is null, if the reflected property is missing, or if its
            // value is not a PlayableCard.
            if (drawer == null)
                return null;

            PropertyInfo prop =
                AccessTools.Property(
                    typeof(AbilityBehaviour),
                    "Card");

            if (prop != null)
            {
                return prop.GetValue(drawer)
                    as PlayableCard;
            }

            return null;
        }


        // =====================================================
        // 决定要生成什么卡
        // =====================================================

        private static CardInfo GetCardToDraw(
            DrawCreatedCard drawer)
        {
            // The owner is looked up again here because GetCardToDraw is self-contained and does
            // not take the owner from Prefix.
            PlayableCard ownerCard =
                GetOwnerCard(drawer);

            if (ownerCard == null)
                return null;

            // =====================================
            // 抄写 -> 复制自身，但剥离此能力
            // =====================================

            if (drawer is DrawCopy)
            {
                // The DrawCopy result is a clone of the owner's info plus a mod that negates
                // DrawCopy, so the copy does not carry the draw-copy sigil.
                CardInfo copyInfo =
                    ownerCard.Info.Clone()
                    as CardInfo;

                RemoveDrawCopyAbility(
                    copyInfo);

                return copyInfo;
            }

            // =====================================
            // 死联队（刺针） -> 永久复制自身
            // =====================================

            if (drawer is DrawCopyOnDeath)
            {
                // DrawCopyOnDeath clones the owner's info with no extra mod, so the copy keeps
                // every ability.
                return ownerCard.Info.Clone()
                    as CardInfo;
            }

            // =====================================
            // 附骨蜂 -> 生成一只蜜蜂
            // =====================================

            if (drawer is BeesOnHit)
            {
                // Bee and ant draws load fresh cards by name instead of copying the owner.
                return CardLoader.GetCardByName(
                    "Bee");
            }

            // =====================================
            // 蚁群 -> 生成一只蚂蚁
            // =====================================

            if (drawer is DrawAnt)
            {
                return CardLoader.GetCardByName(
                    "Ant");
            }

            return null;
        }


        // =====================================================
        // 移除能力 9
        // =====================================================

        private static void RemoveDrawCopyAbility(
            CardInfo info)
        {
            // The new mod is appended to any existing ones, and a null Mods list is created first.
            if (info == null)
                return;

            if (info.Mods == null)
                info.Mods =
                    new List<CardModificationInfo>();

            CardModificationInfo mod =
                new CardModificationInfo();

            mod.negateAbilities.Add(
                Ability.DrawCopy
            );

            info.Mods.Add(mod);
        }


        // =====================================================
        // 实际生成敌方卡牌
        // =====================================================

        private static IEnumerator SpawnEnemyCard(
            CardInfo info,
            bool protectOverkill)
        {
            // 等一帧，让原流程先退出
            yield return null;

            // Waiting one frame lets the intercepted call return before anything is queued.
            if (info == null)
                yield break;

            // Without an opponent the drawn card is discarded and its pending name is released.
            Opponent opponent =
                TurnManager.Instance.Opponent;

            if (opponent == null)
            {
                PendingCreateCards.Remove(
                    info.name);

                yield break;
            }

            // 查找空闲队列格
            CardSlot freeSlot =
                FindFreeQueueSlot(opponent);

            // =====================================
            // 有空位
            // =====================================

            if (freeSlot != null)
            {
                // The coroutine waits for QueueCard to finish, so the card is in the queue before
                // the lookup below.
                yield return opponent.QueueCard(
                    info,
                    freeSlot,
                    true,
                    true,
                    true
                );

                // 穿刺保护
                if (protectOverkill)
                {
                    // The card now queued for the chosen slot is fetched; protection is added only
                    // if one is found.
                    PlayableCard created =
                        BoardManager
                            .Instance
                            .GetCardQueuedForSlot(
                                freeSlot
                            );

                    if (created != null)
                    {
                        // This runs as a separate coroutine, so the card enters
                        // PendingOverkillProtection one frame later.
                        TurnManager
                            .Instance
                            .StartCoroutine(
                                AddOverkillProtection(
                                    created
                                )
                            );
                    }
                }

                // On the free-slot path the pending name is released after queueing and any
                // protection start.
                PendingCreateCards.Remove(
                    info.name);

                yield break;
            }

            // =====================================
            // 没有空位 -> 合并
            // =====================================

            PlayableCard target =
                FindSameQueuedCard(
                    opponent,
                    info.name
                );

            // With no free slot and no queued card of the same name, the draw is discarded.
            if (target == null)
            {
                PendingCreateCards.Remove(
                    info.name);

                yield break;
            }

            // 防止重复合并
            if (MergingCards.Contains(target))
            {
                // If another spawn is already merging into this target, this draw is discarded
                // rather than merged twice.
                PendingCreateCards.Remove(
                    info.name);

                yield break;
            }

            // The target is locked here and unlocked on both the spawn-failure path and the normal
            // end.
            MergingCards.Add(target);

            // 创建临时卡
            PlayableCard temp =
                CardSpawner
                    .SpawnPlayableCard(
                        info
                    );

            // 防止 Spawn 失败
            if (temp == null)
            {
                // If spawning the temporary card fails, the lock and the pending name are both
                // released before giving up.
                MergingCards.Remove(
                    target
                );

                PendingCreateCards.Remove(
                    info.name
                );

                yield break;
            }

            // Only the temporary card's stats and abilities are moved to the target; the temporary
            // card itself is then destroyed.
            MergeCardStats(
                target,
                temp
            );

            // 销毁临时卡
            UnityEngine.Object.Destroy(
                temp.gameObject);

            // 解除合并锁
            MergingCards.Remove(
                target
            );

            // 清除重入保护
            PendingCreateCards.Remove(
                info.name
            );
        }


        // =====================================================
        // 查找空闲敌方队列格
        // =====================================================

        private static CardSlot FindFreeQueueSlot(
            Opponent opponent)
        {
            // Slots are checked in the order of OpponentSlotsCopy. A slot counts as free when no
            // queued card targets it, whether or not a card already stands there.
            foreach (CardSlot slot in
                BoardManager
                    .Instance
                    .OpponentSlotsCopy)
            {
                bool occupied =
                    opponent.Queue.Exists(
                        x =>
                            x != null &&
                            x.QueuedSlot == slot
                    );

                if (!occupied)
                    return slot;
            }

            // Returns null only when every opponent slot already has a queued card.
            return null;
        }


        // =====================================================
        // 查找队列中相同生物
        // =====================================================

        private static PlayableCard
            FindSameQueuedCard(
                Opponent opponent,
                string name
            )
        {
            // Matching is by exact Info.name against the drawn card's name.
            List<PlayableCard> matches =
                new List<PlayableCard>();

            foreach (PlayableCard card in
                opponent.Queue)
            {
                if (card == null)
                    continue;

                if (card.Info.name == name)
                    matches.Add(card);
            }

            if (matches.Count == 0)
                return null;

            // Random.Range with integer bounds excludes the upper bound. With 3 matches, it picks
            // index 0, 1 or 2.
            return matches[
                UnityEngine.Random.Range(
                    0,
                    matches.Count
                )
            ];
        }


        // =====================================================
        // 合并数值与能力
        // =====================================================

        private static void MergeCardStats(
            PlayableCard target,
            PlayableCard source
        )
        {
            if (target == null ||
                source == null)
                return;

            CardModificationInfo mod =
                new CardModificationInfo();

            // The mod is flagged as coming from a card merge.
            mod.fromCardMerge = true;

            // 合并面板
            mod.attackAdjustment =
                source.Attack;

            // The source's current attack and health are added to the target. For example, a 2/3
            // source gives the target +2 attack and +3 health.
            mod.healthAdjustment =
                source.Health;

            // Abilities start empty, and only those that pass AddAbility are added.
            mod.abilities =
                new List<Ability>();

            // =====================================
            // 复制原始能力
            // =====================================

            foreach (Ability ability in
                source.Info.Abilities)
            {
                // Abilities are read from source.Info.Abilities, one at a time.
                AddAbility(
                    target,
                    mod,
                    ability
                );
            }

            // =====================================
            // 完全无变化 -> 不添加 mod
            // =====================================

            if (mod.attackAdjustment == 0 &&
                mod.healthAdjustment == 0 &&
                mod.abilities.Count == 0)
            {
                // A source with zero attack, zero health and no new abilities leaves the target
                // untouched.
                return;
            }

            // 挂到目标卡上
            target.AddTemporaryMod(mod);

            // 刷新
            target.OnStatsChanged();
            // RenderCard runs after OnStatsChanged so the card shows the merged values.
            target.RenderCard();
        }


        // =====================================================
        // 添加能力
        // =====================================================

        private static void AddAbility(
            PlayableCard target,
            CardModificationInfo mod,
            Ability ability
        )
        {
            // 空能力
            if (ability == Ability.None)
                return;

            // 已有能力
            if (target.HasAbility(ability))
                return;

            // 防重复
            if (mod.abilities
                    .Contains(ability))
                return;

            // An ability is added only if it is not None, not already on the target and not
            // already in this mod.
            mod.abilities.Add(ability);
        }


        // =====================================================
        // 刺针 Overkill 保护
        // =====================================================

        private static System.Collections.IEnumerator
            AddOverkillProtection(
                PlayableCard card)
        {
            // The one-frame wait is why protection lands a frame after queueing.
            yield return null;

            if (card != null)
            {
                PendingOverkillProtection.Add(
                    card);
            }
        }
    }
}
