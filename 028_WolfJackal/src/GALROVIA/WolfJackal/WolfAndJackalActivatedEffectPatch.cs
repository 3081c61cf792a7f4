/*
 * Makes activated abilities fire twice on cards that carry the sigil. Harmony finds every Activate
 * override in the game assembly, and the postfix first lets the original activation finish. It
 * then checks the card's Info.Abilities and, if the sigil is there, calls Activate again on the
 * same behaviour. A static flag shared by all behaviours keeps that second call from starting a
 * third.
 */
using HarmonyLib;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using DiskCardGame;
using UnityEngine;

namespace GALROVIA.WolfJackal
{
    [HarmonyPatch]
    public static class WolfAndJackalActivatedEffectPatch
    {
        /// <summary>
        /// Set while the repeat runs. The nested Activate call is patched as well, so its postfix
        /// sees the flag and stops, and each activation repeats only once.
        /// </summary>
        private static bool Copying;

        /// <summary>
        /// Harmony calls this to collect its targets: every ActivatedAbilityBehaviour subclass in
        /// the game assembly whose type exposes a non-public instance Activate.
        /// </summary>
        private static IEnumerable<MethodBase> TargetMethods()
        {
            foreach (Type type in typeof(ActivatedAbilityBehaviour).Assembly.GetTypes())
            {
                if (type.IsSubclassOf(typeof(ActivatedAbilityBehaviour)))
                {
                    MethodInfo method = type.GetMethod(
                        "Activate",
                        BindingFlags.Instance | BindingFlags.NonPublic
                    );

                    if (method != null)
                    {
                        yield return method;
                    }
                }
            }
        }

        [HarmonyPostfix]
        public static IEnumerator Postfix(
            IEnumerator result,
            ActivatedAbilityBehaviour __instance
        )
        {
            // The original activation runs to completion before any condition here is checked.
            yield return result;

            if (Copying) yield break;
            if (__instance == null) yield break;

            PlayableCard card = __instance.GetComponent<PlayableCard>();
            if (card == null) yield break;

            if (!WolfAndJackalTriggerAPI.HasWolfAndWarg(card)) yield break;

            Copying = true;

            // Looks Activate up on the runtime type, so the override that just ran is the one that
            // runs again.
            MethodInfo activate = __instance.GetType().GetMethod(
                "Activate",
                BindingFlags.Instance | BindingFlags.NonPublic
            );

            if (activate != null)
            {
                IEnumerator second = activate.Invoke(__instance, null) as IEnumerator;

                if (second != null)
                {
                    yield return second;
                }
            }

            Copying = false;
        }
    }
}
