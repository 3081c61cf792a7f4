/*
 * Keeps its own set of trait dialogue IDs, separate from CardTraitDialogueSaveData, so each ID is
 * reported as new only once. GetTriggeredDialogues copies the set out to a plain list, and
 * LoadTriggeredDialogues copies one back in, dropping null or empty IDs.
 */
using System.Collections.Generic;
using DiskCardGame;
using GALROVIA.Dialogue;

namespace GALROVIA.CardTraits
{
    public static class CardTraitAPI
    {
        public static HashSet<string> TriggeredTraitDialogues = new HashSet<string>();

        /// <summary>
        /// Example: the first call with an ID adds it, calls GALROVIA_SaveManager.Save() and
        /// returns true. Every later call with that ID returns false until the set is cleared or
        /// reloaded.
        /// </summary>
        public static bool ShouldTriggerDialogue(string dialogueID)
        {
            if (string.IsNullOrEmpty(dialogueID))
                return false;

            if (TriggeredTraitDialogues.Contains(dialogueID))
                return false;

            TriggeredTraitDialogues.Add(dialogueID);

            GALROVIA_SaveManager.Save();

            return true;
        }

        public static List<string> GetTriggeredDialogues()
        {
            return new List<string>(TriggeredTraitDialogues);
        }

        public static void LoadTriggeredDialogues(List<string> data)
        {
            TriggeredTraitDialogues.Clear();

            if (data == null)
                return;

            foreach (var dialogueID in data)
            {
                if (!string.IsNullOrEmpty(dialogueID))
                {
                    TriggeredTraitDialogues.Add(dialogueID);
                }
            }
        }

        public static void ClearTriggeredDialogues()
        {
            TriggeredTraitDialogues.Clear();
        }
    }
}
