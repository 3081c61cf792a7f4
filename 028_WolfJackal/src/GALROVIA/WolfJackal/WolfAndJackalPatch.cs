/*
 * Makes a card's other sigils respond twice to each trigger. After the original OnTrigger
 * finishes, the postfix checks the card's AbilityBehaviour components for the sigil's behaviour.
 * If it is there, it replays the same trigger, with the same arguments, through
 * GlobalTriggerHandler for each other receiver that responds. A static flag stops replays from
 * replaying again, and CompleteAttackSequence is never replayed.
 */
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using HarmonyLib;
using UnityEngine;
using DiskCardGame;

namespace GALROVIA.WolfJackal
{
    [HarmonyPatch(typeof(CardTriggerHandler), "OnTrigger")]
    public static class WolfAndJackalPatch
    {
        /// <summary>
        /// Shared by all cards. While it is true, any OnTrigger postfix that runs during the
        /// replays stops after the original, so a trigger is replayed at most once.
        /// </summary>
        private static bool repeating = false;

        [HarmonyPostfix]
        public static IEnumerator Postfix(IEnumerator result, CardTriggerHandler __instance,
            Trigger trigger, object[] otherArgs)
        {
            yield return result;

            if (repeating) yield break;

            PlayableCard card = __instance.GetComponent<PlayableCard>();
            if (card == null) yield break;
            // Exits when Init has not registered the ability yet.
            if (WolfAndJackalAPI.ability == null) yield break;

            // Direct component check – independent of Info.Abilities
            AbilityBehaviour[] realAbilities = card.GetComponents<AbilityBehaviour>();

            bool hasWolfAndWarg = false;
            foreach (var ab in realAbilities)
            {
                if (ab.Ability == WolfAndJackalAPI.ability.Id)
                {
                    hasWolfAndWarg = true;
                    break;
                }
            }

            if (!hasWolfAndWarg) yield break;

            // Prevent infinite loop & repeat for null trigger
            if (trigger == Trigger.CompleteAttackSequence)
                yield break;

            var receivers = GetReceivers(__instance);
            if (receivers == null)
                yield break;

            repeating = true;

            foreach (var receiver in receivers)
            {
                if (receiver == null)
                    continue;

                AbilityBehaviour ability = receiver as AbilityBehaviour;
                if (ability == null)
                    continue;

                // The sigil's own behaviour is skipped, so it is never replayed.
                if (ability.Ability == WolfAndJackalAPI.ability.Id)
                    continue;

                // Only receivers that respond to this trigger with these arguments are replayed.
                if (!GlobalTriggerHandler.ReceiverRespondsToTrigger(trigger, receiver, otherArgs))
                    continue;

                yield return Singleton<GlobalTriggerHandler>.Instance
                    .TriggerSequence(trigger, receiver, otherArgs);
            }

            repeating = false;
        }

        /// <summary>
        /// Gets the handler's receivers through its non-public GetAllReceivers. It returns null if
        /// that method is missing, and the postfix treats null as nothing to replay.
        /// </summary>
        private static List<TriggerReceiver> GetReceivers(CardTriggerHandler handler)
        {
            MethodInfo getAllReceivers =
                typeof(CardTriggerHandler).GetMethod(
                    "GetAllReceivers",
                    BindingFlags.NonPublic | BindingFlags.Instance);

            if (getAllReceivers == null) return null;

            return getAllReceivers.Invoke(handler, null) as List<TriggerReceiver>;
        }
    }
}
