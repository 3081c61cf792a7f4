/*
 * Keeps the set of sigil ids whose first-time dialogue has already played, in memory only;
 * GALROVIA_SaveManager copies it out with GetSaveList and replaces it with LoadFromList. Null or
 * empty ids are ignored on every path, so they are never stored and never report as triggered.
 */
using System.Collections.Generic;

namespace GALROVIA.Dialogue
{
    public static class SigilDialogueSaveData
    {
        private static HashSet<string> Triggered =
            new HashSet<string>();

        public static int Count
        {
            get
            {
                return Triggered.Count;
            }
        }

        public static bool HasTriggered(
            string id)
        {
            if (string.IsNullOrEmpty(id))
            {
                return false;
            }

            return Triggered.Contains(id);
        }

        public static void AddTriggered(
            string id)
        {
            if (string.IsNullOrEmpty(id))
            {
                return;
            }

            if (!Triggered.Contains(id))
            {
                Triggered.Add(id);
            }
        }

        public static void Remove(
            string id)
        {
            if (string.IsNullOrEmpty(id))
            {
                return;
            }

            Triggered.Remove(id);
        }

        public static void Clear()
        {
            Triggered.Clear();
        }

        /// <summary>
        /// Returns a new list so the caller's changes cannot alter the set.
        /// </summary>
        public static List<string> GetSaveList()
        {
            return new List<string>(
                Triggered
            );
        }

        public static void LoadFromList(
            List<string> data)
        {
            // Cleared before the null check, so loading null empties the set instead of keeping
            // old ids; duplicates in the list collapse into one entry.
            Triggered.Clear();

            if (data == null)
            {
                return;
            }

            foreach (
                string id in
                data
            )
            {
                if (
                    string.IsNullOrEmpty(id)
                )
                {
                    continue;
                }

                Triggered.Add(id);
            }
        }
    }
}
