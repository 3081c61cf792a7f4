/*
 * Forces Part1BossOpponent.HasGrizzlyGlitchPhase to report true while the Elephant Bosses
 * challenge is active, and leaves the game's answer alone otherwise. TargetMethod finds the
 * private method by reflection for Harmony.
 */
using DiskCardGame;
using HarmonyLib;
using System.Reflection;
using UnityEngine;
namespace PritaTor
{
    // Part1BossOpponent has a private method:
    // private bool HasGrizzlyGlitchPhase()
    // Harmony:
    // 在象模式中强制加入 GrizzlyMoose Phase
    [HarmonyPatch]
    public static class ElephantGrizzlyPhasePatch
    {
        /// <summary>
        /// Both non-public and public instance methods are searched, so the lookup works whichever
        /// visibility the method has.
        /// </summary>
        private static MethodBase TargetMethod()
        {
            // 获取 Part1BossOpponent 的 HasGrizzlyGlitchPhase 私有方法
            MethodInfo method = typeof(Part1BossOpponent).GetMethod(
                "HasGrizzlyGlitchPhase",
                BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public
            );

            if (method == null)
            {
                Plugin.Log.LogError("[GALROVIA Elephant] HasGrizzlyGlitchPhase NOT FOUND!");
                return null;
            }

            return method;
        }

        [HarmonyPostfix]
        private static void HasGrizzlyGlitchPhasePostfix(ref bool __result)
        {

            // 安全检查
            if (AscensionSaveData.Data == null)
                return;

            // If the challenge was never registered, the type property yields
            // AscensionChallenge.None, and this asks about None instead.
            bool challengeActive =
                AscensionSaveData.Data.ChallengeIsActive(
                    ChallengeRegistry.ElephantModeChallengeType
                );

            // 只在挑战开启时修改
            if (challengeActive == true)
            {
                // 强制返回 true -> 进入 GrizzlyMoose (象模式)
                __result = true;
            }
        }
    }
}
