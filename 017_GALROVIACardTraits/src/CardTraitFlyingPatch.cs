/*
 * Harmony prefix on PlayableCard.AddTemporaryMod. When the card has the GALROVIA_Featherless
 * trait, it strips Flying from the incoming temporary mod and starts the card's trait dialogue. A
 * mod whose singletonId is "wind_blessing_flying" is let through untouched.
 */
using HarmonyLib;
using DiskCardGame;
using UnityEngine;

namespace GALROVIA.CardTraits
{
    [HarmonyPatch(typeof(PlayableCard), "AddTemporaryMod")]
    public static class CardTraitFlyingPatch
    {
        [HarmonyPrefix]
        public static bool Prefix(
            PlayableCard __instance,
            CardModificationInfo mod)
        {
            if (__instance == null ||
                __instance.Info == null ||
                mod == null ||
                mod.abilities == null)
                return true;

            if (!mod.abilities.Contains(Ability.Flying))
                return true;

            if (mod.singletonId == "wind_blessing_flying")
                return true;

            if (!CardTraitHelper.HasTrait(
                __instance,
                "GALROVIA_Featherless"))
                return true;

            // Started as a separate coroutine on the card, so the mod is handled without waiting
            // for the dialogue to finish.
            __instance.StartCoroutine(
                CardTraitDialogueManager.TryTrigger(
                    __instance
                )
            );

            mod.abilities.Remove(Ability.Flying);

            // Returns false, which skips AddTemporaryMod, when removing Flying left the mod with
            // no abilities, stat changes or negations. Otherwise the reduced mod is applied.
            if (mod.abilities.Count == 0 &&
                mod.attackAdjustment == 0 &&
                mod.healthAdjustment == 0 &&
                (mod.negateAbilities == null ||
                 mod.negateAbilities.Count == 0))
            {
                return false;
            }

            return true;
        }
    }
}
