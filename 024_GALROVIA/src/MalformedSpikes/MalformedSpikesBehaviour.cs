/*
 * Strikes back when the card is damaged: after the trigger animation it deals 1 damage twice, each
 * time to a living opposing creature chosen at random. Each pick reads a seed from the save file's
 * current random seed. It then advances the save's private randomSeed field by one before the next
 * pick.
 */
using System;                        // 异常、枚举等需要
using System.Collections;           // IEnumerator 需要
using System.Reflection;
using System.Collections.Generic;   // List<>、HashSet<> 等需要
using UnityEngine;                  // 类型（不含 Sprite/Texture）需要
using DiskCardGame;                 // 游戏卡逻辑（PlayableCard、BoardManager、TurnManager、RunState 等）
using InscryptionAPI.Card;          // 卡牌扩展能力（如果继承 ExtendedAbilityBehaviour）
using HarmonyLib;

namespace GALROVIA.MalformedSpikes
{
    public class MalformedSpikesBehaviour : AbilityBehaviour
    {
        public override Ability Ability => MalformedSpikesAPI.ability.Id;

        public override bool RespondsToTakeDamage(PlayableCard source)
        {
            return Card != null
                   && !Card.Dead
                   && Card.OnBoard
                   && source != null 
                   && source.Health > 0;   // 只在能够造成伤害时响应
        }

        /// <summary>
        /// 获取 Malformed Spikes 随机目标使用的独立种子。
        /// 使用 Reflection 直接操作 SaveFile 私有字段 randomSeed。
        /// </summary>
        private static int GetMalformedSpikesSeed()
        {
            SaveFile save = SaveManager.SaveFile;
            if (save == null)
            {
                // With no save file loaded, the seed falls back to 0 and no field is advanced.
                return 0;
            }

            // 用当前种子值作为种子，保证数值确定而不依赖玩法进度
            int seed = save.GetCurrentRandomSeed();

            // 通过 Reflection 直接递增 SaveFile.randomSeed 字段
            FieldInfo seedField = AccessTools.Field(typeof(SaveFile), "randomSeed");
            if (seedField != null)
            {
                // Example: a stored field value of 41 is written back as 42 after the seed has
                // been read.
                int current = (int)seedField.GetValue(save);
                seedField.SetValue(save, current + 1);
            }
            else
            {
                Debug.LogError("[MalformedSpikes] 找不到 SaveFile.randomSeed，无法推进随机种子。");
            }

            return seed;
        }

        private PlayableCard GetRandomEnemy()
        {
            if (Card == null)
                return null;

            List<PlayableCard> candidates = new List<PlayableCard>();
            // The opposing side depends on ownership: an opponent card targets the player's slots,
            // and a player card targets the opponent's.
            List<CardSlot> opposingSlots = Card.OpponentCard
                ? BoardManager.Instance.PlayerSlotsCopy
                : BoardManager.Instance.OpponentSlotsCopy;

            foreach (CardSlot slot in opposingSlots)
            {
                if (slot == null || slot.Card == null)
                    continue;

                if (slot.Card.Dead || !slot.Card.OnBoard)
                    continue;

                candidates.Add(slot.Card);
            }

            if (candidates.Count == 0)
                return null;

            int seed = GetMalformedSpikesSeed();

            // The index is drawn over the candidate count. With three live opposing creatures, it
            // picks one of indices 0 to 2.
            int index = SeededRandom.Range(0, candidates.Count, seed);

            return candidates[index];
        }

        public override System.Collections.IEnumerator OnTakeDamage(PlayableCard source)
        {
            yield return PreSuccessfulTriggerSequence();

            if (Card == null || Card.Dead || !Card.OnBoard)
                yield break;

            Card.Anim.StrongNegationEffect();

            yield return new WaitForSeconds(0.55f);

            for (int i = 0; i < 2; i++)
            {
                // Checked before each hit because the previous hit's effects may have killed this
                // card or moved it off the board.
                if (Card == null || Card.Dead || !Card.OnBoard)
                    yield break;

                // The target is picked fresh for each hit, so the two hits can land on the same
                // creature or on two different ones.
                PlayableCard target = GetRandomEnemy();
                if (target == null)
                    yield break;

                yield return target.TakeDamage(1, Card);

                // The pause comes only between the two hits, not after the last one.
                if (i == 0)
                    yield return new WaitForSeconds(0.15f);
            }
            yield return LearnAbility(0.4f);
        }
    }
}
