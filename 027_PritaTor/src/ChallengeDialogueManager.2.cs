/*
 * Runs the same first-time gate as ChallengeDialogueAPI. While the text waits for input, it also
 * locks the camera view and blocks playing cards from the hand, then unlocks both in a finally
 * block.
 */
using DiskCardGame;
using GALROVIA;
using GALROVIA.Dialogue;
using System.Collections;
using UnityEngine;

namespace PritaTor
{
    public static class ChallengeDialogueManager
    {
        public static IEnumerator ShowFirstTime(
            string challengeName,
            string dialogue)
        {
            if (string.IsNullOrEmpty(challengeName)) yield break;
            if (string.IsNullOrEmpty(dialogue)) yield break;

            if (ChallengeDialogueSaveData.HasTriggered(challengeName))
                yield break;

            // The name is marked and saved before anything is shown, so a second call with the
            // same name stops at the check above.
            ChallengeDialogueSaveData.AddTriggered(challengeName);
            GALROVIA_SaveManager.Save();

            // ⭐ 锁定视角和手牌
            if (Singleton<ViewManager>.Instance != null)
                Singleton<ViewManager>.Instance.Controller.LockState = ViewLockState.Locked;

            if (Singleton<PlayerHand>.Instance != null)
                Singleton<PlayerHand>.Instance.PlayingLocked = true;   // ⭐ 关键

            // The finally also runs when an exception leaves the display, so the hand and view are
            // not left locked. Both are set to unlocked outright rather than restored to whatever
            // they were before this call.
            try
            {
                if (Singleton<TextDisplayer>.Instance != null)
                {
                    yield return Singleton<TextDisplayer>.Instance.ShowUntilInput(
                        dialogue,
                        -2.5f
                    );
                }
            }
            finally
            {
                // ⭐ 恢复手牌
                if (Singleton<PlayerHand>.Instance != null)
                    Singleton<PlayerHand>.Instance.PlayingLocked = false;  // ⭐ 关键

                // ⭐ 恢复视角
                if (Singleton<ViewManager>.Instance != null)
                    Singleton<ViewManager>.Instance.Controller.LockState = ViewLockState.Unlocked;
            }
        }
    }
}
