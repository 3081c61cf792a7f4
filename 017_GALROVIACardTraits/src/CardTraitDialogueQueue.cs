/*
 * Holds at most one pending dialogue: Add overwrites any pending ID and text. Play takes the
 * pending entry, shows it and records its ID in CardTraitDialogueSaveData. CardTraitDialogueRunner
 * polls HasDialogue to decide when to call Play.
 */
using System.Collections;
using DiskCardGame;

namespace GALROVIA.CardTraits
{
    public static class CardTraitDialogueQueue
    {
        private static string id;
        private static string text;

        /// <summary>
        /// Both values must be non-empty, so a card missing either property queues nothing and
        /// leaves any earlier entry in place.
        /// </summary>
        public static void Add(string dialogueID, string dialogue)
        {
            if (string.IsNullOrEmpty(dialogueID))
                return;

            if (string.IsNullOrEmpty(dialogue))
                return;

            id = dialogueID;
            text = dialogue;
        }

        public static bool HasDialogue()
        {
            return !string.IsNullOrEmpty(id)
                && !string.IsNullOrEmpty(text);
        }

        public static IEnumerator Play()
        {
            if (!HasDialogue())
                yield break;

            // The fields are copied and then cleared before the text is shown. This way the runner
            // sees nothing pending while the dialogue is up, and a new Add can land in the
            // meantime.
            string currentID = id;
            string currentText = text;

            id = null;
            text = null;

            yield return Singleton<TextDisplayer>
                .Instance
                .ShowUntilInput(
                    currentText,
                    -0.65f,
                    0.4f,
                    Emotion.Neutral,
                    TextDisplayer.LetterAnimation.None,
                    DialogueEvent.Speaker.Single,
                    null,
                    true
                );

            CardTraitDialogueSaveData.AddTriggered(currentID);
        }
    }
}
