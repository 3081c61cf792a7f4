/*
 * Shows challenge activations and first-time dialogue when the opening deck review appears in an
 * Ascension run. A prefix on RunIntroSequence raises InRunIntro, and a postfix wraps the returned
 * coroutine so the flag drops only after the whole intro has been iterated. The SetDeckReviewShown
 * postfix then acts at most once per intro, guarded by IntroDeckShown, and only when Bad Things,
 * Broken Start or Dizzy Starters is active.
 */
using HarmonyLib;
using DiskCardGame;
using PritaTor;
using UnityEngine;

namespace PritaTor
{
    [HarmonyPatch]
    public static class ChallengeIntroDialoguePatch
    {
        /// <summary>
        /// Static flags shared by the patches below. They outlive a run and are reset by the prefix
        /// each time an intro starts.
        /// </summary>
        internal static bool InRunIntro;
        internal static bool IntroDeckShown;

        // RunIntroSequence 开始时进入 intro 状态
        [HarmonyPatch(typeof(RunIntroSequencer), nameof(RunIntroSequencer.RunIntroSequence))]
        [HarmonyPrefix]
        private static void RunIntroPrefix()
        {
            InRunIntro = true;
            IntroDeckShown = false;
        }

        [HarmonyPatch(typeof(RunIntroSequencer), nameof(RunIntroSequencer.RunIntroSequence))]
        [HarmonyPostfix]
        private static void RunIntroPostfix(ref System.Collections.IEnumerator __result)
        {
            // 只在 Result 非空时包装
            if (__result == null)
            {
                // With nothing to wrap, the flag would otherwise stay true, and later deck reviews
                // would be treated as part of the intro.
                InRunIntro = false;
                return;
            }

            // 把原序列包一层
            __result = WrapRunIntro(__result);
        }

        private static System.Collections.IEnumerator WrapRunIntro(System.Collections.IEnumerator original)
        {
            // Forwards every yielded value unchanged, including nested enumerators, which Unity
            // still runs as before.
            while (original.MoveNext())
                yield return original.Current;

            // 结束后关闭
            InRunIntro = false;
        }


        [HarmonyPatch(typeof(DeckReviewSequencer), nameof(DeckReviewSequencer.SetDeckReviewShown), new[] { typeof(bool), typeof(Transform), typeof(Vector3), typeof(bool), typeof(bool) })]
        [HarmonyPostfix]
        private static void SetDeckReviewShownPostfix(DeckReviewSequencer __instance, bool shown)
        {
            // Only showing counts, not hiding. IntroDeckShown is set before the challenge checks,
            // so an intro with none of the three challenges still uses up its one chance.
            if (!shown) return;

            // 只关心 run intro 期间发生的那一次 deck review
            if (!InRunIntro) return;

            if (!SaveFile.IsAscension) return;
            if (IntroDeckShown) return;
            IntroDeckShown = true;

            bool hasBadThings = IsChallengeActive(
                ChallengeRegistry.BadThingsChallengeType);

            bool hasBrokenStart = IsChallengeActive(
                ChallengeRegistry.BrokenStartChallengeType);
            
            bool hasDizzyStarters = IsChallengeActive(
                ChallengeRegistry.DizzyStartersChallengeType);

            if (!hasBadThings && !hasBrokenStart&&!hasDizzyStarters)
                return;

            if (__instance == null) return;

            // The coroutine runs on the deck review's own component, so it is tied to that
            // object's lifetime.
            __instance.StartCoroutine(
                ShowIntroDialogues(hasBadThings, hasBrokenStart,hasDizzyStarters)
            );
        }

        private static bool IsChallengeActive(AscensionChallenge challenge)
        {
            // With no Ascension data loaded, every challenge counts as inactive.
            if (AscensionSaveData.Data == null)
                return false;

            return AscensionSaveData.Data.ChallengeIsActive(challenge);
        }


        /// <summary>
        /// The 0.3 s wait lets the deck review finish appearing. Each dialogue is awaited in turn,
        /// so they play one after another. TryShowActivation runs every time, but each text plays
        /// only on the first trigger of its saved name.
        /// </summary>
        private static System.Collections.IEnumerator ShowIntroDialogues(bool badThings, bool brokenStart, bool dizzyStarters)
        {
            // ⭐ 让 deck review 表现完成（淡入/停留）
            yield return new UnityEngine.WaitForSeconds(0.3f);

            // 顺序：Bad Things -> Broken Start -> Dizzy Starters
            if (badThings)
            {
                ChallengeActivationUI.TryShowActivation(
                ChallengeRegistry.BadThingsChallengeType);

                yield return ChallengeDialogueManager.ShowFirstTime(
                    "Bad Things",
                    "Your creature has left you." +
                    "I kept this for you."
                );
            }

            if (brokenStart)
            {
                ChallengeActivationUI.TryShowActivation(
                ChallengeRegistry.BrokenStartChallengeType);

                yield return ChallengeDialogueManager.ShowFirstTime(
                    "Broken Start",
                    "Sorry,I don't have anything better." +
                    "Good luck."
                );
            }

            if (dizzyStarters)
            {
                ChallengeActivationUI.TryShowActivation(
                ChallengeRegistry.DizzyStartersChallengeType);

                yield return ChallengeDialogueManager.ShowFirstTime(
                    "Dizzy Starters",
                    "They have all lost their sense of direction."
                );
            }
        }
    }
}
