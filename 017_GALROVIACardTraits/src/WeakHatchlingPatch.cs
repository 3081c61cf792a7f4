/*
 * Replaces Evolve's upkeep coroutine for cards with the WeakHatchling trait. The Harmony prefix
 * swaps in its own coroutine and returns false, so the original OnUpkeep does not run for them.
 * The replacement advances Evolve's private turn counter through a field reference and draws a
 * countdown icon. Once the counter reaches the card's turnsToEvolve, it runs the ability's private
 * pre-trigger sequence by reflection, plays the transform animation, adds a +1/+1 temporary mod
 * and strips Evolve from the card. Cards without the trait, or whose card cannot be resolved, fall
 * through to the normal Evolve logic.
 */
using System;
using System.Collections;
using System.Reflection;
using DiskCardGame;
using HarmonyLib;
using UnityEngine;

namespace GALROVIA.CardTraits
{
    // 弱小的雏龙：
    // 卡牌特性：卡牌内容处理。
    // 拥有 GALROVIA_WeakHatchling 特性的卡牌接管进化逻辑：按回合显示倒计时，
    // 到期后增加 +1/+1，然后移除进化能力。
    [HarmonyPatch(typeof(Evolve), "OnUpkeep")]
    public static class WeakHatchlingPatch
    {
        // 缓存 Evolve.numTurnsInPlay，用于倒计时显示。
        private static readonly AccessTools.FieldRef<Evolve, int> NumTurnsInPlay =
            AccessTools.FieldRefAccess<Evolve, int>("numTurnsInPlay");

        // AbilityBehaviour 的私有协程，通过反射调用。
        private static readonly MethodInfo PreSuccessfulTriggerSequenceMethod =
            AccessTools.Method(typeof(AbilityBehaviour), "PreSuccessfulTriggerSequence");

        // 通过反射读取 AbilityBehaviour.Card，取得 Sigil 本体所在卡牌。
        private static PlayableCard GetCard(Evolve evolve)
        {
            if (evolve == null)
            {
                return null;
            }

            // Looked up on each call; if the property is not found, null sends Prefix back to the
            // original logic.
            PropertyInfo cardProperty = AccessTools.Property(typeof(AbilityBehaviour), "Card");
            if (cardProperty == null)
            {
                return null;
            }

            return cardProperty.GetValue(evolve, null) as PlayableCard;
        }

        [HarmonyPrefix]
        public static bool Prefix(Evolve __instance, bool playerUpkeep, ref IEnumerator __result)
        {
            if (__instance == null)
            {
                return true;
            }

            PlayableCard card = GetCard(__instance);
            if (card == null)
            {
                return true;
            }

            // 拥有此特性的卡牌替换原生进化逻辑。
            if (!CardTraitHelper.HasTrait(card, CardTrait.WeakHatchling))
            {
                return true;
            }

            // Assigning __result and returning false makes Harmony skip the original and hand this
            // enumerator to the caller instead.
            __result = WeakHatchlingOnUpkeep(__instance, card, playerUpkeep);
            return false;
        }

        private static IEnumerator WeakHatchlingOnUpkeep(Evolve evolve, PlayableCard card, bool playerUpkeep)
        {
            if (evolve == null || card == null || card.Dead)
            {
                yield break;
            }

            // 只在卡牌所属一方的回合开始时计数。
            if (card.OpponentCard == playerUpkeep)
            {
                // E.g. a player card has OpponentCard false; during the opponent's upkeep
                // playerUpkeep is also false, so the coroutine leaves without counting.
                yield break;
            }

            // Without evolveParams the countdown defaults to one turn, so the first counted upkeep
            // evolves the card.
            int turnsToEvolve = card.Info != null && card.Info.evolveParams != null
                ? card.Info.evolveParams.turnsToEvolve
                : 1;

            // 在判断前先自增。
            int numTurnsInPlay = NumTurnsInPlay(evolve);
            numTurnsInPlay++;
            // Written back through the field reference, so the count persists on the Evolve
            // instance between upkeeps.
            NumTurnsInPlay(evolve) = numTurnsInPlay;

            // 显示当前还剩几轮才会进化。
            int remaining = Mathf.Max(1, turnsToEvolve - numTurnsInPlay);
            // With turnsToEvolve 3 the icon shows 2 after the first upkeep and 1 after the second;
            // on the third, 3 - 3 = 0 is clamped to 1 while the card evolves.
            card.RenderInfo.OverrideAbilityIcon(
                Ability.Evolve,
                ResourceBank.Get<Texture>("Art/Cards/AbilityIcons/ability_evolve_" + remaining)
            );
            card.RenderCard();

            // 达到进化回合数后才进入进化流程。
            if (numTurnsInPlay < turnsToEvolve)
            {
                yield break;
            }

            // Runs Evolve's own pre-trigger sequence and forwards its steps, so its yields reach
            // the caller.
            yield return InvokePreSuccessfulTriggerSequence(evolve);

            // Checked again because the card may have died while the sequence was running.
            if (card == null || card.Dead)
            {
                yield break;
            }

            // 先切回棋盘视图，再播放变身动画。
            Singleton<ViewManager>.Instance.SwitchToView(View.Board, false, false);
            yield return new WaitForSeconds(0.15f);

            card.Anim.PlayTransformAnimation();
            yield return new WaitForSeconds(0.15f);

            // 进化时增加 +1/+1。
            CardModificationInfo growth = new CardModificationInfo
            {
                attackAdjustment = 1,
                healthAdjustment = 1,
                singletonId = "GALROVIA_WeakHatchling_Growth"
            };

            // Added as a temporary mod on this PlayableCard; its CardInfo is not changed.
            card.AddTemporaryMod(growth);

            // 移除进化能力，保证倒计时不会继续执行。
            RemoveEvolve(card);

            // The redraw and stat refresh come after RemoveEvolve, so the card shows the new stats
            // and no Evolve icon.
            card.RenderCard();
            card.OnStatsChanged();
            card.UpdateFaceUpOnBoardEffects();

            yield return CardTraitDialogueManager.TryTrigger(card);
        }

        private static IEnumerator InvokePreSuccessfulTriggerSequence(Evolve evolve)
        {
            if (evolve == null || PreSuccessfulTriggerSequenceMethod == null)
            {
                yield break;
            }

            // Invoked with no arguments; a null or non-enumerator result ends the coroutine
            // quietly.
            object resultObject = PreSuccessfulTriggerSequenceMethod.Invoke(evolve, null);
            IEnumerator sequence = resultObject as IEnumerator;
            if (sequence == null)
            {
                yield break;
            }

            while (sequence.MoveNext())
            {
                yield return sequence.Current;
            }
        }

        // 移除进化 Sigil。
        private static void RemoveEvolve(PlayableCard card)
        {
            if (card == null)
            {
                return;
            }

            // 移除常规能力列表中的进化
            if (card.TriggerHandler != null)
            {
                card.TriggerHandler.RemoveAbility(Ability.Evolve);
            }

            // 移除所有带有进化能力的临时 mod
            while (true)
            {
                // The foreach only finds a mod and removal happens after it breaks out, so
                // TemporaryMods is not changed while it is being enumerated; the loop repeats
                // until no mod lists Evolve.
                CardModificationInfo evolveMod = null;

                foreach (CardModificationInfo mod in card.TemporaryMods)
                {
                    if (mod == null || mod.abilities == null)
                    {
                        continue;
                    }

                    if (mod.abilities.Contains(Ability.Evolve))
                    {
                        evolveMod = mod;
                        break;
                    }
                }

                if (evolveMod == null)
                {
                    break;
                }

                card.RemoveTemporaryMod(evolveMod, true);
            }

            // 额外隐藏进化能力。
            if (card.Status != null)
            {
                if (card.Status.hiddenAbilities == null)
                {
                    // Created if missing, so the Contains check below never runs on null.
                    card.Status.hiddenAbilities = new System.Collections.Generic.List<Ability>();
                }

                if (!card.Status.hiddenAbilities.Contains(Ability.Evolve))
                {
                    card.Status.hiddenAbilities.Add(Ability.Evolve);
                }
            }

            // 清除覆盖的图标
            card.RenderInfo.OverrideAbilityIcon(Ability.Evolve, null);
            // Clearing the override with null removes the countdown icon drawn during upkeep.
            card.RenderCard();
        }
    }
}
