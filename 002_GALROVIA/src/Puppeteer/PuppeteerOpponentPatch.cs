/*
 * Wraps the opponent's PlayCardsInQueue so that cards flagged as returned during a queue pass end
 * up back in the opponent's queue, and registers the Puppeteer ability. The prefix replaces the
 * game's coroutine with PlayAndRestore. That method clears the shared ReturnedCards set, runs the
 * unmodified method through the reverse-patched Original, and then appends to Queue each card
 * passed to MarkReturned in the meantime, unless it is already there. The set is static and
 * shared, so it holds marks for one pass at a time.
 */
using System.Collections;
using System.Collections.Generic;
using DiskCardGame;
using HarmonyLib;
using UnityEngine;

namespace GALROVIA.Puppeteer
{
    internal static class PuppeteerQueueFix
    {
        /// <summary>
        /// Ignores null; the set drops repeated marks of the same card.
        /// </summary>
        internal static void MarkReturned(PlayableCard card)
        {
            if (card != null)
                ReturnedCards.Add(card);
        }

        internal static readonly HashSet<PlayableCard>
            ReturnedCards =
                new HashSet<PlayableCard>();
    }

    [HarmonyPatch]
    internal static class OriginalPlayCardsInQueuePatch
    {
        /// <summary>
        /// Harmony replaces this body with a copy of the unpatched PlayCardsInQueue, so calling it
        /// runs the game's version without recursing into the prefix below. The throw is reached
        /// only if that replacement did not happen.
        /// </summary>
        [HarmonyReversePatch]
        [HarmonyPatch(
            typeof(Opponent),
            "PlayCardsInQueue"
        )]
        internal static IEnumerator Original(
            Opponent instance,
            float tweenLength = 0.1f
        )
        {
            throw new System.InvalidOperationException(
                "Harmony reverse patch stub"
            );
        }
    }

    [HarmonyPatch(
        typeof(Opponent),
        "PlayCardsInQueue"
    )]
    internal static class OpponentPlayCardsInQueuePatch
    {
        [HarmonyPrefix]
        private static bool Prefix(
            Opponent __instance,
            ref IEnumerator __result,
            float tweenLength = 0.1f
        )
        {
            __result =
                PlayAndRestore(
                    __instance,
                    tweenLength
                );

            // Returning false skips the patched original, since PlayAndRestore already runs it
            // through Original.
            return false;
        }

        private static IEnumerator PlayAndRestore(
            Opponent opponent,
            float tweenLength
        )
        {
            // Clearing first drops marks made outside a queue pass, so only cards returned during
            // this pass are restored.
            PuppeteerQueueFix.ReturnedCards.Clear();

            yield return OriginalPlayCardsInQueuePatch.Original(
                opponent,
                tweenLength
            );

            foreach (PlayableCard card in
                PuppeteerQueueFix.ReturnedCards)
            {
                // The Contains check keeps a card from being queued twice if the original already
                // put it back.
                if (card != null &&
                    !opponent.Queue.Contains(card))
                {
                    opponent.Queue.Add(card);
                }
            }

            PuppeteerQueueFix.ReturnedCards.Clear();
        }
    }

    public static class PuppeteerAPI
    {
        public static InscryptionAPI.Card.AbilityManager.FullAbility ability;

        public static void Init()
        {
            AbilityInfo abilityInfo =
                ScriptableObject.CreateInstance<AbilityInfo>();

            abilityInfo.name = "Puppeteer";
            abilityInfo.rulebookName = "Puppeteer";

            abilityInfo.metaCategories =
                new System.Collections.Generic.List<
                    AbilityMetaCategory
                >
                {
                    AbilityMetaCategory.Part1Rulebook
                };

            abilityInfo.powerLevel = 5;
            abilityInfo.opponentUsable = false;

            var texture =
                InscryptionAPI.Helpers.TextureHelper
                    .GetImageAsTexture(
                        "QualeRel.png",
                        FilterMode.Point
                    );

            System.Reflection.FieldInfo descriptionField =
                typeof(AbilityInfo).GetField(
                    "rulebookDescription",
                    System.Reflection.BindingFlags.Instance |
                    System.Reflection.BindingFlags.NonPublic
                );

            if (descriptionField != null)
            {
                descriptionField.SetValue(
                    abilityInfo,
                    "When [creature] is played, place a Puppet on its left."
                );
            }

            ability =
                InscryptionAPI.Card.AbilityManager.Add(
                    "GALROVIA",
                    abilityInfo,
                    typeof(PuppeteerBehaviour),
                    texture
                );
        }
    }
}
