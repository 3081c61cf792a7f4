/*
 * Harmony postfix on BoardManager.AssignCardToSlot. It replays the original coroutine to its end,
 * waits 0.05 seconds and then runs the carnival master fusion check, so a fusion can start after
 * each card placement.
 */
using System.Collections;
using HarmonyLib;
using UnityEngine;
using DiskCardGame;

namespace GALROVIA.CardTraits
{
    [HarmonyPatch(typeof(BoardManager), "AssignCardToSlot")]
    public static class CarnivalMasterTriggerPatch
    {
        public static IEnumerator Postfix(IEnumerator __result)
        {
            while (__result.MoveNext())
            {
                yield return __result.Current;
            }

            yield return new WaitForSeconds(0.05f);

            yield return CarnivalMasterTraitPatch.CheckCarnivalFusion();
        }
    }
}
