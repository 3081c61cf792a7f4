/*
 * Lets the player spend 4 teeth to give the clicked card a temporary Death Shield. CanActivate
 * allows the click only for a living card on the board when the run has at least 4 currency.
 * Activate takes 4 weights from the currency bowl and lowers the run's currency by 4. It then
 * animates and destroys those weights, adds a DeathShield modification and refreshes the card.
 */
using System;                        // 异常需要
using System.Collections;           // IEnumerator（协程返回类型）需要
using System.Collections.Generic;   // 方法（集合容器）需要
using UnityEngine;                  // 类型（枚举/基类/Component/常量等，不含 Coroutine/Sprite/Texture 本体）需要
using DiskCardGame;                 // 游戏卡牌逻辑（PlayableCard/AbilityBehaviour/ActivatedAbilityBehaviour/TextBox）
using InscryptionAPI.Card;          // ExtendedActivatedAbilityBehaviour（点击能力扩展基类）
using Pixelplacement;               // Tween（动画插件）需要

namespace GALROVIA.Miser
{
    public class MiserBehaviour : ActivatedAbilityBehaviour
    {
        public override Ability Ability => MiserAPI.ability.Id;

        protected override bool CanActivate()
        {
            return Card != null
                   && !Card.Dead
                   && Card.OnBoard
                   && RunState.Run != null
                   && RunState.Run.currency >= 4;
        }

        protected override IEnumerator Activate()
        {
            if (Card == null || Card.Dead || !Card.OnBoard)
            {
                yield break;
            }

            // TakeWeights hands back the bowl's physical teeth, which are then animated away; the
            // currency figure is lowered separately just after.
            List<Rigidbody> teeth = Singleton<CurrencyBowl>.Instance.TakeWeights(4);
            RunState.Run.currency -= 4;

            foreach (Rigidbody tooth in teeth)
            {
                if (tooth == null) continue;

                yield return new WaitForSeconds(0.1f);
                // Each tooth starts later by 0.05 s per list position. For example, the tooth at
                // index 2 waits 0.1 s, lifts for 0.075 s, then flies off from 0.225 s and takes
                // 0.3 s.
                float delay = teeth.IndexOf(tooth) * 0.05f;

                Tween.Position(
                    tooth.transform,
                    tooth.transform.position + Vector3.up * 0.5f,
                    0.075f, delay,
                    Tween.EaseIn);

                Tween.Position(
                    tooth.transform,
                    new Vector3(0f, 5.5f, 4f),
                    0.3f, 0.125f + delay,
                    Tween.EaseOut);

                UnityEngine.Object.Destroy(tooth.gameObject, 0.5f);
            }

            yield return new WaitForSeconds(0.5f);

            if (Card == null || Card.Dead || !Card.OnBoard)
            {
                yield break;
            }

            CardModificationInfo armor = new CardModificationInfo(Ability.DeathShield);
            Card.AddTemporaryMod(armor);

            if (Card.Anim != null)
            {
                Card.Anim.LightNegationEffect();
            }

            // 先让卡牌重新渲染，避免 Buff 图标白色
            Card.RenderCard();
            yield return null;

            // The frame yield gives other code a chance to kill the card, so it is checked again
            // before board effects are updated.
            if (Card == null || Card.Dead)
            {
                yield break;
            }

            Card.UpdateFaceUpOnBoardEffects();

            yield return LearnAbility(0.25f);
        }
    }
}
