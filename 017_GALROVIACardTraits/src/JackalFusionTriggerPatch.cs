/*
 * Harmony postfix on BoardManager.AssignCardToSlot. It lets the original coroutine finish and
 * waits 0.05 seconds. If any card among the slots GetSlots(true) returns has the GALROVIA_Jackal
 * trait, it then runs the jackal fusion check.
 */
using System.Collections;
using HarmonyLib;
using UnityEngine;
using DiskCardGame;

namespace GALROVIA.CardTraits
{
    [HarmonyPatch(
        typeof(BoardManager),
        "AssignCardToSlot"
    )]
    public static class JackalFusionTriggerPatch
    {
        public static IEnumerator Postfix(
            IEnumerator __result)
        {
            while (__result.MoveNext())
            {
                yield return __result.Current;
            }

            yield return new WaitForSeconds(0.05f);

            if (!HasJackalOnBoard())
                yield break;

            yield return JackalTraitPatch.CheckJackalFusion();
        }

        /// <summary>
        /// Returns false when there is no BoardManager instance or no jackal among those slots. The
        /// full check repeats this scan and also looks for the adjacent partner card.
        /// </summary>
        private static bool HasJackalOnBoard()
        {
            if (Singleton<BoardManager>.Instance == null)
                return false;

            foreach (CardSlot slot in Singleton<BoardManager>.Instance.GetSlots(true))
            {
                if (slot.Card == null)
                    continue;

                if (CardTraitHelper.HasTrait(
                    slot.Card,
                    "GALROVIA_Jackal"))
                {
                    return true;
                }
            }

            return false;
        }
    }
}
