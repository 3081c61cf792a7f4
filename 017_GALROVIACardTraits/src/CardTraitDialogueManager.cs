/*
 * Shows one-off trait dialogue through TextDisplayer. The card overload and the card-plus-trait
 * overload of TryTrigger only work out an ID and text from the card's extended properties. Both
 * then defer to the string overload, which checks and updates CardTraitDialogueSaveData so each ID
 * is shown once. PlayTraitDialogue instead shows the text on every call and sets a dialogue colour
 * while it is on screen.
 */
using System.Collections;
using DiskCardGame;
using InscryptionAPI.Card;
using GALROVIA.Dialogue;

namespace GALROVIA.CardTraits
{
    public static class CardTraitDialogueManager
    {
        public static IEnumerator TryTrigger(PlayableCard card)
        {
            if (card == null || card.Info == null)
                yield break;

            string dialogueID =
                card.Info.GetExtendedProperty("GALROVIA_TraitDialogueID");

            string dialogue =
                card.Info.GetExtendedProperty("GALROVIA_TraitDialogue");

            yield return TryTrigger(dialogueID, dialogue);
        }

        /// <summary>
        /// Nothing is shown when either string is empty or the ID is already recorded. The ID is
        /// recorded only after ShowUntilInput has finished, so a coroutine stopped while the text
        /// is up leaves it unrecorded.
        /// </summary>
        public static IEnumerator TryTrigger(
            string dialogueID,
            string dialogue)
        {
            if (string.IsNullOrEmpty(dialogueID) ||
                string.IsNullOrEmpty(dialogue))
            {
                yield break;
            }

            if (CardTraitDialogueSaveData.HasTriggered(dialogueID))
                yield break;

            yield return TextDisplayer.Instance.ShowUntilInput(
                dialogue,
                -0.65f,
                0.4f,
                Emotion.Neutral,
                TextDisplayer.LetterAnimation.None,
                DialogueEvent.Speaker.Single,
                null,
                true
            );

            CardTraitDialogueSaveData.AddTriggered(dialogueID);
        }

        /// <summary>
        /// Neither consults nor records saved IDs, so the text appears every time this runs.
        /// </summary>
        public static IEnumerator PlayTraitDialogue(PlayableCard card)
        {
            if (card == null || card.Info == null)
                yield break;

            string dialogue =
                card.Info.GetExtendedProperty(
                    "GALROVIA_TraitDialogue");

            if (string.IsNullOrEmpty(dialogue))
                yield break;

            // Clears any colour left from earlier so that only the card named below is coloured.
            DialogueColorAPI.CurrentColor = null;

            string cardName =
                card.Info.name;

            if (cardName == "GALROVIA_GIANT_BEAR")
            {
                DialogueColorAPI.CurrentColor =
                    new UnityEngine.Color(
                        0.45f,
                        0.25f,
                        0.10f
                    );
            }

            // The finally block resets the colour when the iterator ends or is disposed, so the
            // colour does not carry into later dialogue.
            try
            {
                yield return TextDisplayer.Instance.ShowUntilInput(
                    dialogue,
                    -0.65f,
                    0.4f,
                    Emotion.Neutral,
                    TextDisplayer.LetterAnimation.None,
                    DialogueEvent.Speaker.Single,
                    null,
                    true
                );
            }
            finally
            {
                DialogueColorAPI.CurrentColor = null;
            }
        }

        public static IEnumerator TryTrigger(
            PlayableCard card,
            string trait)
        {
            if (card == null || card.Info == null)
                yield break;

            // Example: a card named "Foo" with trait "Bar" gets the ID "Foo_Bar" and takes its
            // text from the "Bar_Dialogue" property.
            string dialogueID =
                card.Info.name + "_" + trait;

            string dialogue =
                card.Info.GetExtendedProperty(
                    trait + "_Dialogue"
                );

            yield return TryTrigger(
                dialogueID,
                dialogue
            );
        }
    }
}
