/*
 * Harmony postfix that lets Daus respond to damage dealt to a card whose Info.name is in
 * AdditionalTargets, as long as the attacker is present and not dead.
 */
using System.Collections.Generic;
using DiskCardGame;
using HarmonyLib;
using GALROVIA.TalkingCards;
using UnityEngine;

namespace GALROVIA.Patches
{
    [HarmonyPatch(typeof(Daus), "RespondsToOtherCardDealtDamage")]
    public static class DausBellTargetPatch
    {
        /// <summary>
        /// Card names accepted on top of the targets the game already allows; lookups are exact and
        /// case-sensitive.
        /// </summary>
        private static readonly HashSet<string> AdditionalTargets = new HashSet<string>
        {
            "GALROVIA_BELL_TOES"
        };

        [HarmonyPostfix]
        private static void Postfix(PlayableCard attacker, int amount, PlayableCard target, ref bool __result)
        {
            // Targets that the original already accepts still respond. This only adds
            // GALROVIA_BELL_TOES.
            if (__result)
                return;

            // A missing or dead attacker, or a target without Info, leaves the result false.
            if (attacker == null || attacker.Dead || target == null || target.Info == null)
                return;

            if (AdditionalTargets.Contains(target.Info.name))
            {
                __result = true;
            }
        }
    }
}
