/*
 * Plays a dialogue only the first time a named challenge triggers it. The name is recorded and
 * GALROVIA_SaveManager.Save is called before the text appears.
 */
using System.Collections;
using DiskCardGame;
using GALROVIA.Dialogue;
using PritaTor;
using UnityEngine;

namespace PritaTor
{
    public static class ChallengeDialogueAPI
    {
        public static IEnumerator ShowFirstTime(
    string challengeName,
    string dialogue)
        {
            if (string.IsNullOrEmpty(challengeName))
                yield break;

            if (string.IsNullOrEmpty(dialogue))
                yield break;

            // 已经触发过就不再覆盖
            if (ChallengeDialogueSaveData.HasTriggered(challengeName))
                yield break;

            // 先写入
            ChallengeDialogueSaveData.AddTriggered(challengeName);

            // ⭐ 当前剧情里就保存一次
            GALROVIA_SaveManager.Save();

            // 展示剧情
            var textDisplayer = Singleton<TextDisplayer>.Instance;
            // The name is already recorded and saved at this point, so with no displayer this
            // dialogue is skipped for good.
            if (textDisplayer == null)
                yield break;

            yield return textDisplayer.ShowUntilInput(
                dialogue,
                -2.5f
            );
        }
    }
}
