/*
 * Harmony prefix on PlayableCard.TakeDamage that bumps the sigil's counter on the damaged card
 * before the damage runs, so the killing hit counts too.
 */
using DiskCardGame;
using HarmonyLib;
using UnityEngine;

namespace GALROVIA.DragonsRumble
{
    [HarmonyPatch(typeof(PlayableCard), "TakeDamage")]
    public class DragonRumbleDamagePatch
    {
        public static void Prefix(PlayableCard __instance)
        {
            if (__instance == null)
                return;

            // Cards without the sigil, or without the behaviour component, are left untouched.
            if (!__instance.HasAbility(DragonRumbleAPI.ability.Id))
                return;

            DragonRumbleBehaviour behaviour =
                __instance.GetComponent<DragonRumbleBehaviour>();

            if (behaviour == null)
                return;

            behaviour.IncreaseTrigger();
        }
    }
}
