/*
 * A Harmony prefix on GlobalTriggerHandler.ReceiverRespondsToTrigger that takes over only
 * TakeDamage checks whose first extra argument is null. It answers with the receiver's
 * RespondsToTakeDamage(null), or false for a null receiver, and skips the original method.
 */
using HarmonyLib;
using DiskCardGame;
using UnityEngine;

namespace GALROVIA.Patches
{
    [HarmonyPatch(typeof(GlobalTriggerHandler), "ReceiverRespondsToTrigger")]
    public static class TakeDamageNullSourcePatch
    {
        [HarmonyPrefix]
        public static bool Prefix(Trigger trigger, TriggerReceiver receiver, object[] otherArgs, ref bool __result)
        {
            if (trigger != Trigger.TakeDamage) return true;
            if (otherArgs == null || otherArgs.Length == 0) return true;
            if (otherArgs[0] != null) return true;

            if (receiver == null)
            {
                __result = false;
                return false;
            }

            __result = receiver.RespondsToTakeDamage(null);
            return false;
        }
    }
}
