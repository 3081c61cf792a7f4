/*
 * Shows a one-time text box after a card finishes transforming into a registered evolution target.
 * The prefix on TransformIntoCard records the target name for each card instance, but only when
 * the incoming card's GALROVIA_EvolveFrom property names the card's current name. The postfix runs
 * the original coroutine to the end and consumes that record. It then re-renders the card and
 * shows the target's GALROVIA_EvolveDialogue only if EvolutionAPI has not yet marked the target's
 * name.
 */
using System.Collections;
using System.Collections.Generic;
using HarmonyLib;
using UnityEngine;
using DiskCardGame;
using InscryptionAPI.Card;
using GALROVIA.Dialogue;

namespace GALROVIA.Evolution
{
    /// <summary>
    /// 进化对话弹出补丁
    /// 在进化完成动画后，如果目标卡牌配置了进化对话，就会在屏幕上弹出一次性的提示文字框
    /// </summary>
    [HarmonyPatch(typeof(PlayableCard))]
    public static class EvolutionDialoguePatch
    {
        /// <summary>
        /// Prefix adds entries here, and Postfix removes each one once the original transformation
        /// has run.
        /// </summary>
        private static Dictionary<PlayableCard, string> BeforeEvolutionTarget = new Dictionary<PlayableCard, string>();

        [HarmonyPatch("TransformIntoCard")]
        [HarmonyPrefix]
        public static void Prefix(PlayableCard __instance, CardInfo evolvedInfo)
        {
            if (__instance == null || __instance.Info == null || evolvedInfo == null)
            {
                return;
            }

            // 检查这张卡是不是从某张牌演化而来的
            string evolveFrom = evolvedInfo.GetExtendedProperty("GALROVIA_EvolveFrom");
            if (string.IsNullOrEmpty(evolveFrom))
            {
                return;
            }

            // Only a transformation from the named base counts; reaching the same target from any
            // other card records nothing.
            if (__instance.Info.name != evolveFrom)
            {
                return;
            }

            BeforeEvolutionTarget[__instance] = evolvedInfo.name;
        }

        [HarmonyPatch("TransformIntoCard")]
        [HarmonyPostfix]
        public static IEnumerator Postfix(IEnumerator result, PlayableCard __instance, CardInfo evolvedInfo)
        {
            // Draining the original enumerator first means every step below runs after the
            // transformation has finished.
            while (result.MoveNext())
            {
                yield return result.Current;
            }

            if (__instance == null || evolvedInfo == null)
            {
                yield break;
            }

            if (!BeforeEvolutionTarget.TryGetValue(__instance, out string targetName))
            {
                yield break;
            }
            // The entry is removed before the remaining checks, so a path that stops early still
            // leaves nothing behind for a later call.
            BeforeEvolutionTarget.Remove(__instance);

            if (evolvedInfo.name != targetName)
            {
                yield break;
            }

            // 检查演化后的卡牌是否为目标卡牌
            if (__instance.Info == null || __instance.Info.name != targetName)
            {
                yield break;
            }

            // 强制重载新卡牌的贴图和数据，防止游戏内头像没换
            __instance.SwitchToPortrait(__instance.Info.portraitTex);
            __instance.RenderCard();
            // The short pause lets the re-rendered card show before the text box appears.
            yield return new WaitForSeconds(0.15f);

            string dialogue = evolvedInfo.GetExtendedProperty("GALROVIA_EvolveDialogue");
            if (string.IsNullOrEmpty(dialogue))
            {
                yield break;
            }

            // 首次进化才弹出（防止反复刷屏）
            if (!EvolutionAPI.ShouldTriggerEvolutionDialogue(evolvedInfo.name))
            {
                yield break;
            }

            yield return ShowEvolutionDialogue(dialogue, evolvedInfo);
        }

        private static IEnumerator ShowEvolutionDialogue(string dialogue, CardInfo evolvedInfo)
        {
            // The colour is cleared first so no leftover value tints this text; only the card
            // named below gets a dark red colour.
            DialogueColorAPI.CurrentColor = null;

            if (evolvedInfo != null && evolvedInfo.name == "GALROVIA_ABERRATION_FLESH")
            {
                DialogueColorAPI.CurrentColor = new Color(0.65f, 0.05f, 0.05f);
            }

            yield return new WaitForEndOfFrame();

            try
            {
                if (Singleton<TextDisplayer>.Instance != null)
                {
                    yield return Singleton<TextDisplayer>.Instance.ShowUntilInput(dialogue);
                }
            }
            finally
            {
                // Resetting the colour after the text closes keeps it from tinting later dialogue.
                DialogueColorAPI.CurrentColor = null;
            }
        }
    }
}
