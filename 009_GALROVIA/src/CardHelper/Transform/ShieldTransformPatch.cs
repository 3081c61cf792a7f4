/*
 * Hooks PlayableCard.UpdateFaceUpOnBoardEffects with a Harmony postfix that watches cards
 * configured for shield transforms and starts ShieldTransform.Transform whenever the shield form
 * changes. LastForm holds the form last seen for each card, and Transforming marks cards whose
 * transform coroutine is still running. Both collections are static and shared by every card. The
 * first update for a card only records its form, so no transform happens on first sight.
 */
using DiskCardGame;
using HarmonyLib;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace GALROVIA.CardHelper.Transform
{
    [HarmonyPatch(typeof(PlayableCard), "UpdateFaceUpOnBoardEffects")]
    public static class ShieldTransformPatch
    {
        private static Dictionary<PlayableCard, int> LastForm = new Dictionary<PlayableCard, int>();
        private static HashSet<PlayableCard> Transforming = new HashSet<PlayableCard>();

        [HarmonyPostfix]
        public static void Postfix(PlayableCard __instance)
        {
            if (__instance == null || __instance.Info == null || __instance.Dead)
            {
                return;
            }

            if (!HasTransformConfiguration(__instance))
            {
                return;
            }

            // Skipping while a transform is running stops repeated updates from starting a second
            // coroutine for the same card.
            if (Transforming.Contains(__instance))
            {
                return;
            }

            int form = ShieldTransform.GetForm(__instance);

            if (!LastForm.ContainsKey(__instance))
            {
                LastForm.Add(__instance, form);
                return;
            }

            if (LastForm[__instance] == form)
            {
                return;
            }

            // The new form is recorded before starting; for example, going from 1 to 2 stacks
            // stores 2, so the next update sees no change.
            LastForm[__instance] = form;
            Transforming.Add(__instance);
            __instance.StartCoroutine(TransformAndRelease(__instance));
        }

        private static IEnumerator TransformAndRelease(PlayableCard card)
        {
            if (card != null)
            {
                yield return ShieldTransform.Transform(card);
            }

            if (card != null)
            {
                int form = ShieldTransform.GetForm(card);
                // The form is re-read after the transform because the new card may carry a
                // different stack count, and storing it keeps the next update from treating that
                // as another change.
                LastForm[card] = form;
            }

            if (card != null)
            {
                Transforming.Remove(card);
            }
        }

        private static bool HasTransformConfiguration(PlayableCard card)
        {
            if (card == null || card.Info == null)
            {
                return false;
            }

            string normal = card.Info.GetExtendedProperty("GALROVIA.ShieldTransform.Normal");
            string oneShield = card.Info.GetExtendedProperty("GALROVIA.ShieldTransform.OneShield");
            string multiShield = card.Info.GetExtendedProperty("GALROVIA.ShieldTransform.MultiShield");

            // This works out to true when at least one of the three properties is non-blank.
            return !(string.IsNullOrWhiteSpace(normal) && string.IsNullOrWhiteSpace(oneShield)) || !string.IsNullOrWhiteSpace(multiShield);
        }
    }
}
