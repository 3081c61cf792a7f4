using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using DiskCardGame;
using HarmonyLib;
using InscryptionAPI.Slots;
using UnityEngine;

namespace PritaTor
{
    public static class WaterForestChallengePatch
    {
        [HarmonyPatch(typeof(BoardManager3D), nameof(BoardManager3D.Initialize))]
        public static class BoardInitializePatch
        {
            /// <summary>
            /// Replacing the result wraps the original enumerator, so the board's own setup
            /// finishes before any challenge step runs.
            /// </summary>
            static void Postfix(BoardManager3D __instance, ref IEnumerator __result)
            {
                __result = InitializeSequence(__instance, __result);
            }

            static IEnumerator InitializeSequence(BoardManager3D board, IEnumerator original)
            {
                yield return original;

                if (!SaveFile.IsAscension)
                    yield break;

                // The count is how many copies of this challenge are active, and it sets how many
                // player slots are converted.
                int count = AscensionSaveData.Data.GetNumChallengesOfTypeActive(ChallengeRegistry.WaterForestChallengeType);
                if (count <= 0)
                    yield break;

                ChallengeActivationUI.TryShowActivation(ChallengeRegistry.WaterForestChallengeType);

                // Sorting by a random key shuffles the slots. Each slot appears once, so no slot
                // is picked twice, and a count above the slot total simply takes every slot.
                List<CardSlot> chosenSlots = board.PlayerSlotsCopy.OrderBy(_ => UnityEngine.Random.value).Take(count).ToList();

                foreach (CardSlot slot in chosenSlots)
                {
                    // The chosen slots stay hidden while their modification is applied, and are
                    // shown again afterwards.
                    slot.SetShown(false, false);
                }

                yield return new WaitForSeconds(0.45f);

                foreach (CardSlot slot in chosenSlots)
                {
                    yield return slot.SetSlotModification(WaterForestSlot.SlotType);
                }

                foreach (CardSlot slot in chosenSlots)
                {
                    slot.SetShown(true, false);
                    // This short pause makes the slots reappear one after another.
                    yield return new WaitForSeconds(0.05f);
                }
            }
        }
    }
}
