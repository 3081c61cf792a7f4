/*
 * Replaces Strafe's one-step move with a slide: the card keeps moving in one direction, one slot
 * at a time, until the next slot is off the board or occupied. It reuses the movingLeft direction
 * kept by Strafe, flipping it first when the neighbour in the current direction is blocked.
 */
using System;                        // 异常需要
using System.Collections;           // IEnumerator 需要
using System.Collections.Generic;   // List<>，若以后需要可用
using UnityEngine;                  // 类型（不含 Sprite/Texture）需要
using DiskCardGame;                 // 游戏卡牌逻辑（PlayableCard、CardSlot、BoardManager、TurnManager 等）

namespace GALROVIA.Lightning
{
    public class LightningBehaviour : Strafe
    {
        public override Ability Ability => LightningAPI.ability.Id;


        /// <summary>
        /// 重写官方的横向移动逻辑：
        /// 直接向某个方向移动直到撞壁或上方有卡为止。
        /// </summary>
        protected override System.Collections.IEnumerator DoStrafe(CardSlot toLeft, CardSlot toRight)
        {
            // 移动方向固定：左右只负责“朝某个方向一直走到底”
            bool leftAvailable = toLeft != null && toLeft.Card == null;
            // A side counts as available when the neighbouring slot exists and is empty.
            bool rightAvailable = toRight != null && toRight.Card == null;

            // 初次尝试向左，直到方向不可用
            if (movingLeft && !leftAvailable)
            {
                movingLeft = false;
            }

            // 初次尝试向右
            if (!movingLeft && !rightAvailable)
            {
                // Both checks run in order, so if both sides are blocked, movingLeft ends up true
                // and the left loop below exits at once. Example: movingLeft is false, right is
                // blocked and left is open, so the flip turns the card left; if left were also
                // blocked it would still end true with no move.
                movingLeft = true;
            }

            CardSlot currentSlot = Card.Slot;
            bool moved = false;

            // 连续移动：只要当前方向有空格，就继续本方向的连续移动
            if (movingLeft)
            {
                while (true)
                {
                    // Neighbours are fetched from BoardManager on each step rather than taken from
                    // toLeft and toRight, because the card's slot changes as it slides.
                    CardSlot next = BoardManager.Instance.GetAdjacent(currentSlot, adjacentOnLeft: true);
                    if (next == null || next.Card != null)
                    {
                        // 到达边界或被卡挡住，停止
                        break;
                    }

                    CardSlot oldSlot = currentSlot;

                    // 平滑滑动到下一个格子
                    yield return base.MoveToSlot(next, true);

                    currentSlot = next;
                    moved = true;

                    // A short pause after each step keeps successive slides visually separate.
                    yield return new WaitForSeconds(0.05f);
                }
            }
            else
            {
                while (true)
                {
                    CardSlot next = BoardManager.Instance.GetAdjacent(currentSlot, adjacentOnLeft: false);
                    if (next == null || next.Card != null)
                    {
                        break;
                    }

                    CardSlot oldSlot = currentSlot;
                    yield return base.MoveToSlot(next, true);
                    currentSlot = next;
                    moved = true;

                    yield return new WaitForSeconds(0.05f);
                }
            }

            // Triggering and learning happen once per slide, not once per step.
            if (moved)
            {
                // 成功移动：触发触发序列并学习能力
                yield return base.PreSuccessfulTriggerSequence();
                yield return base.LearnAbility(0f);
            }
            else
            {
                // 一个方向都走不了，播放一次负效果
                base.Card.Anim.StrongNegationEffect();
                yield return new WaitForSeconds(0.15f);
            }
        }
    }
}
