/*
 * Postfix on PlayableCard.AttackIsBlocked that forces an attack to count as blocked when the
 * attacker has Puppet Rejection and the opposing card is its owner according to
 * PuppetHelper.GetOwner.
 */
using DiskCardGame;
using HarmonyLib;

namespace GALROVIA.PuppetFear
{
    [HarmonyPatch(typeof(PlayableCard), "AttackIsBlocked")]
    public static class PuppetRejectionPatch
    {
        public static void Postfix(PlayableCard __instance, CardSlot opposingSlot, ref bool __result)
        {
            if (__instance == null) return;
            if (opposingSlot == null) return;
            if (!__instance.HasAbility(PuppetRejectionAPI.ability.Id)){ return;}

            PlayableCard target = opposingSlot.Card;
            if (target == null) return;

            PlayableCard owner = GALROVIA.Puppet.PuppetHelper.GetOwner(__instance);
            if (owner == null) return;

            if (target != owner) return;

            // It only ever sets the result to true; in every other case the original answer is
            // kept.
            __result = true;
        }
    }
}
