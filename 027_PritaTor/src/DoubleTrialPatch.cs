/*
 * Two patches serve Double Trial. One overwrites each totem base's ability with Double Strike
 * after TotemsUtil assigns it, and the other calls the challenge's activation display just before
 * Part1Opponent assembles a totem.
 */
using DiskCardGame;
using HarmonyLib;
using PritaTor;

namespace PritaTor
{
    [HarmonyPatch(typeof(TotemsUtil))]
    public static class DoubleTrialPatch
    {
        [HarmonyPatch(nameof(TotemsUtil.AssignAbilityToBottom))]
        [HarmonyPostfix]
        public static void Postfix(TotemBottomData bottom)
        {
            if (bottom == null || bottom.effectParams == null)
                return;

            var save = AscensionSaveData.Data;
            if (save == null)
                return;

            if (!save.ChallengeIsActive(ChallengeRegistry.DoubleTrialChallengeType))
                return;

            // As a postfix this runs after the original assignment, so whatever ability the game
            // picked is replaced.
            bottom.effectParams.ability =
                         Ability.DoubleStrike;
        }
    }


    [HarmonyPatch(typeof(Part1Opponent), "AssembleTotem")]
    public static class DoubleTrialTotemPatch
    {
        [HarmonyPrefix]
        public static void Prefix(Part1Opponent __instance, TotemItemData totemData)
        {
            if (__instance == null)
                return;


            // Reads the info field directly instead of the type property, so it needs its own null
            // check before using challengeType.
            if (ChallengeRegistry.DoubleTrialChallenge == null ||
                AscensionSaveData.Data == null ||
                !AscensionSaveData.Data.ChallengeIsActive(ChallengeRegistry.DoubleTrialChallenge.challengeType))
            {
                return;
            }

            ChallengeActivationUI.TryShowActivation(ChallengeRegistry.DoubleTrialChallengeType);
        }

    }
}
