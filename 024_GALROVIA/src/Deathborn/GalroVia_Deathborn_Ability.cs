/*
 * Defines the Deathborn sigil, which keeps its bearer alive at 1 Health on a hit that would kill
 * it. It kills the bearer at the end of its owner's turn unless that save fired during the last
 * opposing turn. A Harmony prefix on PlayableCard.TakeDamage(int, PlayableCard) swaps lethal hits
 * for its own sequence, which calls MarkTriggered on the bearer's behaviour. The behaviour's
 * turn-end handler opens a tracking window at the owner's turn end and closes it at the next
 * opposing turn end. It checks the stored result at the following owner's turn end.
 */
using System.Collections;
using System.Collections.Generic;
using DiskCardGame;
using InscryptionAPI.Card;
using InscryptionAPI.Helpers;
using UnityEngine;
using HarmonyLib;
using System.Reflection;

namespace GALROVIA.Deathborn
{
    public static class DeathbornAPI
    {
        public static AbilityManager.FullAbility ability;
        public static Ability DeathbornAbility;

        public static void Init()
        {
            var deathbornInfo = ScriptableObject.CreateInstance<AbilityInfo>();
            deathbornInfo.name = "Deathborn";
            deathbornInfo.rulebookName = "Deathborn";
            deathbornInfo.metaCategories = new List<AbilityMetaCategory> { AbilityMetaCategory.Part1Rulebook };
            deathbornInfo.powerLevel = 3;
            deathbornInfo.opponentUsable = false;
            deathbornInfo.canStack = false;

            var tex = TextureHelper.GetImageAsTexture("GalroVia_Deathborn.png", FilterMode.Point);
            var field = typeof(AbilityInfo).GetField("rulebookDescription",
                BindingFlags.Instance | BindingFlags.NonPublic);
            if (field != null)
            {
                field.SetValue(deathbornInfo, "When [creature] would die from fatal damage, it does not die. However, if this sigil was not triggered during the last enemy turn, [creature] dies at the end of its owner's turn.");
            }

            ability = AbilityManager.Add("GALROVIA", deathbornInfo, typeof(DeathbornBehaviour), tex);
            DeathbornAbility = deathbornInfo.ability;
        }
    }

    public class DeathbornBehaviour : ExtendedAbilityBehaviour
    {
        /// <summary>
        /// True from the owner's turn end until the next opposing turn end, and only if the card
        /// was on the board when tracking began.
        /// </summary>
        private bool trackingOpposingTurn;
        private bool triggeredDuringOpposingTurn;
        /// <summary>
        /// Result of the last finished tracking window. hasPreviousOpposingTurnResult stays false
        /// until one window has closed, so the first owner turn end never kills the card.
        /// </summary>
        private bool previousOpposingTurnTriggered;
        private bool hasPreviousOpposingTurnResult;

        public override Ability Ability => DeathbornAPI.ability.Id;

        /// <summary>
        /// Saves outside the tracking window are not recorded.
        /// </summary>
        public void MarkTriggered()
        {
            if (trackingOpposingTurn)
            {
                triggeredDuringOpposingTurn = true;
            }
        }

        /// <summary>
        /// Always responds at the owner's turn end; at the opposing turn end it responds only while
        /// a window is open, so the window can be closed.
        /// </summary>
        public override bool RespondsToTurnEnd(bool playerTurnEnd)
        {
            if (Card == null || Card.Dead)
                return false;

            bool isPlayerCard = !Card.OpponentCard;
            if (playerTurnEnd == isPlayerCard)
                return true;

            return trackingOpposingTurn;
        }

        public override IEnumerator OnTurnEnd(bool playerTurnEnd)
        {
            if (Card == null || Card.Dead)
            {
                yield break;
            }

            bool isPlayerCard = !Card.OpponentCard;

            // Trace for a player card: the first player turn end starts a window, and the opponent
            // turn end stores whether a save fired. The next player turn end kills the card if
            // none did; otherwise it opens a new window.
            if (playerTurnEnd == isPlayerCard)
            {
                // 先结算“上一个完整对手回合”的结果
                if (hasPreviousOpposingTurnResult && !previousOpposingTurnTriggered)
                {
                    yield return Card.Die(false, null, true);
                    yield break;
                }

                // 开始记录本轮对手回合
                trackingOpposingTurn = Card.OnBoard;
                triggeredDuringOpposingTurn = false;
                yield break;
            }

            if (trackingOpposingTurn)
            {
                previousOpposingTurnTriggered = triggeredDuringOpposingTurn;
                hasPreviousOpposingTurnResult = true;
            }

            trackingOpposingTurn = false;
            triggeredDuringOpposingTurn = false;
        }
    }

    [HarmonyPatch]
    public static class DeathbornPatch
    {
        static MethodBase TargetMethod()
        {
            return AccessTools.Method(typeof(PlayableCard), nameof(PlayableCard.TakeDamage), new[] { typeof(int), typeof(PlayableCard) });
        }

        [HarmonyPrefix]
        public static bool Prefix(PlayableCard __instance, int damage, PlayableCard attacker, ref IEnumerator __result)
        {
            // Dead cards, non-positive damage, cards without the sigil or behaviour, off-board
            // cards and non-lethal hits (damage below current Health, e.g. 2 at 3 Health) all run
            // the normal TakeDamage.
            if (__instance == null || __instance.Dead || damage <= 0)
                return true;

            if (!__instance.HasAbility(DeathbornAPI.ability.Id))
                return true;

            int health = __instance.Health;
            if (damage < health)
                return true;

            var behaviour = __instance.GetComponent<DeathbornBehaviour>();
            if (behaviour == null)
                return true;

            if (!__instance.OnBoard)
                return true;

            __result = DeathbornTakeDamageSequence(__instance, behaviour, health, damage, attacker);
            // Returning false skips the original method, so the replacement sequence in __result
            // is what the caller runs.
            return false;
        }

        private static IEnumerator DeathbornTakeDamageSequence(PlayableCard card, DeathbornBehaviour behaviour, int health, int originalDamage, PlayableCard attacker)
        {
            if (card == null || card.Dead || behaviour == null)
                yield break;

            // The trigger sequence is called through reflection, and its enumerator is stepped
            // here so its yields pass through this coroutine; if the method is not found, it is
            // skipped.
            var preTriggerMethod = AccessTools.Method(typeof(AbilityBehaviour), "PreSuccessfulTriggerSequence");
            if (preTriggerMethod != null)
            {
                if (preTriggerMethod.Invoke(behaviour, null) is IEnumerator seq)
                {
                    while (seq.MoveNext())
                    {
                        yield return seq.Current;
                    }
                }
            }

            if (card == null || card.Dead)
                yield break;

            // Only enough damage to leave 1 Health is applied: at 4 Health a 7-damage hit adds 3
            // to damageTaken, and at 1 Health nothing is added.
            int healthDamage = Mathf.Max(0, health - 1);
            if (healthDamage > 0)
            {
                card.Status.damageTaken += healthDamage;
            }

            behaviour.MarkTriggered();

            if (card.Anim != null && card.Health > 0)
            {
                card.Anim.PlayHitAnimation();
            }

            card.OnStatsChanged();
            card.RenderCard();
            card.UpdateFaceUpOnBoardEffects();

            if (attacker != null)
            {
                // The attacker's damage triggers receive the full original damage, while the
                // board-wide OtherCardDealtDamage trigger receives the attacker's current Attack.
                if (attacker.TriggerHandler.RespondsToTrigger(Trigger.DealDamage, new object[]
                {
                    originalDamage,
                    card
                }))
                {
                    yield return attacker.TriggerHandler.OnTrigger(Trigger.DealDamage, new object[]
                    {
                        originalDamage,
                        card
                    });
                }

                yield return GlobalTriggerHandler.Instance.TriggerCardsOnBoard(Trigger.OtherCardDealtDamage, false, new object[]
                {
                    attacker,
                    attacker.Attack,
                    card
                });
            }
        }
    }
}
