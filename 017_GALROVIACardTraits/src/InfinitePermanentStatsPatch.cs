/*
 * Harmony prefix on PlayableCard.AddTemporaryMod for cards with the GALROVIA_Infinite trait. It
 * moves the positive attack and health parts of a temporary mod into a new permanent mod on the
 * card's Info, so those buffs remain after the temporary mod would end.
 */
using HarmonyLib;
using DiskCardGame;

namespace GALROVIA.CardTraits
{

    [HarmonyPatch(
        typeof(PlayableCard),
        "AddTemporaryMod")]
    public static class InfinitePermanentStatsPatch
    {
        [HarmonyPrefix]
        public static bool Prefix(
            PlayableCard __instance,
            CardModificationInfo mod)
        {
            if (__instance == null ||
                __instance.Info == null ||
                mod == null)
            {
                return true;
            }

            if (!CardTraitHelper.HasTrait(
                __instance,
                "GALROVIA_Infinite"))
            {
                return true;
            }

            // Only positive adjustments are moved; negative ones stay temporary. Example: +2
            // attack and -1 health adds a permanent +2/0 mod and leaves a temporary 0/-1 mod.
            int atkBonus = 0;
            int hpBonus = 0;

            if (mod.attackAdjustment > 0)
            {
                atkBonus = mod.attackAdjustment;
            }

            if (mod.healthAdjustment > 0)
            {
                hpBonus = mod.healthAdjustment;
            }

            if (atkBonus == 0 &&
                hpBonus == 0)
            {
                return true;
            }

            CardModificationInfo permanent =
                new CardModificationInfo();

            permanent.attackAdjustment = atkBonus;
            permanent.healthAdjustment = hpBonus;

            __instance.Info.Mods.Add(permanent);

            mod.attackAdjustment -= atkBonus;
            mod.healthAdjustment -= hpBonus;

            // If the reduced mod no longer changes anything, returning false skips
            // AddTemporaryMod. For example, a +1/+1 mod becomes fully permanent and the temporary
            // mod is dropped.
            if (mod.attackAdjustment == 0 &&
                mod.healthAdjustment == 0 &&
                mod.bloodCostAdjustment == 0 &&
                mod.bonesCostAdjustment == 0 &&
                mod.energyCostAdjustment == 0 &&
                !mod.gemify &&
                !mod.fromOverclock &&
                (mod.abilities == null ||
                 mod.abilities.Count == 0) &&
                (mod.negateAbilities == null ||
                 mod.negateAbilities.Count == 0))
            {
                return false;
            }

            return true;
        }
    }
}
