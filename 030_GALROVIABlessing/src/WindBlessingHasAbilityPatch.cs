/*
 * Postfix on HasAbility that reports Submerge for any card in the Wind set; it only turns false
 * into true, and other abilities pass through.
 */
using DiskCardGame;
using HarmonyLib;

namespace GALROVIA.Blessing
{
    [HarmonyPatch(typeof(PlayableCard), "HasAbility")]
    public static class WindBlessingHasAbilityPatch
    {
        public static void Postfix(
            PlayableCard __instance,
            Ability ability,
            ref bool __result)
        {
            if (ability != Ability.Submerge)
                return;

            if (WindBlessingRuntime.HasWind(__instance))
            {
                __result = true;
            }
        }
    }
}
