/*
 * Two Harmony patches connect Bone Strike to combat. The SlotAttackSlot postfix runs the original
 * attack coroutine to the end and then runs the attacking card's BoneStrikeBehaviour.OnAttack.
 * OnAttack sets BoneStrikeState.SilentSpend around its SpendBones call. While that flag is set,
 * the ShowSpendBones prefix replaces the normal display routine with a direct call to RemoveBones,
 * found through AccessTools.
 */
using System.Collections;
using System.Reflection;
using DiskCardGame;
using HarmonyLib;
using UnityEngine;

namespace GALROVIA.BoneStrike
{
    [HarmonyPatch(typeof(Part1ResourcesManager), "ShowSpendBones")]
    public static class BoneStrikeSpendBonesViewPatch
    {
        public static bool Prefix(Part1ResourcesManager __instance, int amount, ref IEnumerator __result)
        {
            if (!BoneStrikeState.SilentSpend)
            {
                return true;
            }

            // Returning false skips the original ShowSpendBones, so the caller only runs the
            // routine put in __result.
            __result = SilentRemoveBones(__instance, amount);
            return false;
        }

        private static IEnumerator SilentRemoveBones(Part1ResourcesManager manager, int amount)
        {
            MethodInfo method = AccessTools.Method(typeof(Part1ResourcesManager), "RemoveBones");

            if (method != null)
            {
                IEnumerator routine = method.Invoke(manager, new object[] { amount }) as IEnumerator;

                while (routine.MoveNext())
                {
                    yield return routine.Current;
                }
            }
        }
    }

    [HarmonyPatch(typeof(CombatPhaseManager), "SlotAttackSlot")]
    public static class BoneStrikeAttackPatch
    {
        public static IEnumerator Postfix(
            IEnumerator result,
            CardSlot attackingSlot
        )
        {
            while (result.MoveNext())
            {
                yield return result.Current;
            }

            // The slot is read after the original routine has finished, so the check applies to
            // whichever card occupies it at that point.
            if (attackingSlot == null || attackingSlot.Card == null)
            {
                yield break;
            }

            BoneStrikeBehaviour behaviour =
                attackingSlot.Card.GetComponent<BoneStrikeBehaviour>();

            if (behaviour == null)
            {
                yield break;
            }

            yield return behaviour.OnAttack();
        }
    }
}
