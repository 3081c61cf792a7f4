/*
 * Patches SquirrelStrafe.PostSuccessfulMoveSequence. A postfix wraps the original iterator, so the
 * original runs first and extra work happens after it. The strafing card's mods are then fetched
 * through AbilityBehaviour.GetNonDefaultModsFromSelf, found by reflection and invoked with the
 * sigil's own ability, and clones of them are added as temporary mods to whatever card now stands
 * in the given slot. The source card's Info.Abilities list is snapshotted before that call and
 * rebuilt from the snapshot afterwards.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using DiskCardGame;
using HarmonyLib;
using UnityEngine;

namespace GALROVIA.Patches
{
    [HarmonyPatch]
    public static class SquirrelStrafePatch
    {
        /// <summary>
        /// The method is resolved once, by name and by its single Ability[] parameter. A null
        /// result is checked before every use.
        /// </summary>
        private static readonly MethodInfo GetNonDefaultModsMethod =
            AccessTools.Method(
                typeof(AbilityBehaviour),
                "GetNonDefaultModsFromSelf",
                new Type[] { typeof(Ability[]) }
            );

        /// <summary>
        /// TargetMethod tells Harmony which method to patch, because the class's [HarmonyPatch]
        /// attribute names none.
        /// </summary>
        private static MethodBase TargetMethod()
        {
            return AccessTools.Method(
                typeof(SquirrelStrafe),
                "PostSuccessfulMoveSequence"
            );
        }

        [HarmonyPostfix]
        private static void Postfix(
            SquirrelStrafe __instance,
            CardSlot cardSlot,
            ref IEnumerator __result
        )
        {
            // Nothing runs here; the work happens only when the game iterates the returned
            // wrapper.
            __result = CopyModsAfterSpawn(
                __instance,
                cardSlot,
                __result
            );
        }

        private static IEnumerator CopyModsAfterSpawn(
            SquirrelStrafe source,
            CardSlot cardSlot,
            IEnumerator original
        )
        {
            // The original sequence is drained completely, so mods are copied only after it has
            // finished.
            while (original.MoveNext())
                yield return original.Current;

            if (source == null)
                yield break;

            if (cardSlot == null)
                yield break;

            // The source card is the PlayableCard on the same GameObject as the ability behaviour.
            PlayableCard sourceCard =
                source.GetComponent<PlayableCard>();

            if (sourceCard == null)
                yield break;

            // If the slot is empty when the original finishes, no mods are copied.
            if (cardSlot.Card == null)
                yield break;

            if (GetNonDefaultModsMethod == null)
            {
                // A missing method is logged, and the copy is skipped.
                Debug.LogError(
                    "[GALROVIA] 找不到 GetNonDefaultModsFromSelf 方法。"
                );

                yield break;
            }

            // The abilities are snapshotted before the reflected call so the list can be restored
            // afterwards.
            List<Ability> strippedAbilities =
                new List<Ability>(
                    sourceCard.Info.Abilities
                );

            List<CardModificationInfo> mods;

            try
            {
                // The reflected method is invoked with an array holding only this behaviour's
                // Ability.
                object result =
                    GetNonDefaultModsMethod.Invoke(
                        source,
                        new object[]
                        {
                            new Ability[]
                            {
                                source.Ability
                            }
                        }
                    );

                // A result that is not a List of CardModificationInfo becomes null and ends the
                // copy below.
                mods =
                    result as
                    List<CardModificationInfo>;
            }
            finally
            {
                // Because this is in a finally block, the ability list is rebuilt from the
                // snapshot even when Invoke throws; the exception still propagates afterwards.
                sourceCard.Info.Abilities.Clear();

                sourceCard.Info.Abilities
                    .AddRange(
                        strippedAbilities
                    );
            }

            if (mods == null ||
                mods.Count == 0)
            {
                yield break;
            }

            PlayableCard target =
                cardSlot.Card;

            foreach (CardModificationInfo mod
                     in mods)
            {
                // Each mod is cloned, so the target never shares a mod instance with the source
                // card.
                target.AddTemporaryMod(
                    (CardModificationInfo)
                    mod.Clone()
                );
            }

            // Stats are refreshed once, after all mods have been added.
            target.OnStatsChanged();
        }
    }
}
