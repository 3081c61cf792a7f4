/*
 * Shows a sigil's dialogue line at most once per recorded id, optionally tinting it by the card
 * that triggered it. The id is recorded and saved through SigilDialogueSaveData and
 * GALROVIA_SaveManager before the text appears. The camera view and the player's hand are then
 * locked while TextDisplayer waits for input, and a finally block undoes the locks and the color.
 * ShowingDialogue and DialogueColorAPI.CurrentColor are shared static flags;
 * TextDisplayerColorPatch reads the color during the display.
 */
using System.Collections;
using DiskCardGame;
using UnityEngine;

namespace GALROVIA.Dialogue
{
    public static class SigilDialogueAPI
    {
        public static bool ShowingDialogue = false;

        public static IEnumerator ShowFirstTime(
            string sigilID,
            string dialogue)
        {
            // Two-argument calls bind to this overload rather than the one with the optional
            // parameter, so it forwards with no card.
            return ShowFirstTime(sigilID, dialogue, null);
        }

        public static IEnumerator ShowFirstTime(
            string sigilID,
            string dialogue,
            PlayableCard triggerCard = null)
        {
            if (
                SigilDialogueSaveData.HasTriggered(
                    sigilID
                )
            )
            {
                yield break;
            }

            // Recorded and saved before the text is shown, so the line counts as seen even if the
            // display never finishes or TextDisplayer is absent; a null or empty id is never
            // recorded and so shows on every call.
            SigilDialogueSaveData.AddTriggered(
                sigilID
            );

            GALROVIA_SaveManager.Save();

            // Reset first so a color left from another display cannot leak; for example
            // GALROVIA_BEE_QUEEN sets yellow, while any other card leaves it null and the text
            // color is left alone.
            DialogueColorAPI.CurrentColor = null;

            if (
                triggerCard != null &&
                triggerCard.Info != null
            )
            {
                string cardName = triggerCard.Info.name;

                if (cardName == "GALROVIA_WIND_PTEROSAUR")
                {
                    DialogueColorAPI.CurrentColor = Color.cyan;
                }

                if (cardName == "GALROVIA_BEE_QUEEN")
                {
                    DialogueColorAPI.CurrentColor = Color.yellow;
                }
            }

            ShowingDialogue = true;

            if (
                ViewManager.Instance != null
            )
            {
                ViewManager.Instance
                    .Controller
                    .LockState =
                        ViewLockState.Locked;
            }

            if (
                PlayerHand.Instance != null
            )
            {
                PlayerHand.Instance
                    .PlayingLocked = true;
            }

            try
            {
                if (
                    TextDisplayer.Instance !=
                    null
                )
                {
                    yield return TextDisplayer
                        .Instance
                        .ShowUntilInput(
                            dialogue,
                            -2.5f,
                            0.5f,
                            Emotion.Neutral,
                            TextDisplayer
                                .LetterAnimation
                                .None,
                            DialogueEvent.Speaker.Single,
                            null,
                            true
                        );
                }
            }
            finally
            {
                if (
                    PlayerHand.Instance != null
                )
                {
                    PlayerHand.Instance
                        .PlayingLocked =
                            false;
                }

                if (
                    ViewManager.Instance != null
                )
                {
                    ViewManager.Instance
                        .Controller
                        .LockState =
                            ViewLockState.Unlocked;
                }

                DialogueColorAPI.CurrentColor = null;

                ShowingDialogue = false;
            }
        }
    }
}
