/*
 * In-memory set of the trait dialogue IDs already shown. The dialogue manager and the queue use it
 * to show each ID once. GetSaveList and LoadFromList move the set to and from a plain list.
 */
using System.Collections.Generic;

namespace GALROVIA.CardTraits
{
    public static class CardTraitDialogueSaveData
    {
        private static HashSet<string> Triggered =
            new HashSet<string>();

        /// <summary>
        /// Null or empty IDs report as not triggered, and no method here ever stores them.
        /// </summary>
        public static bool HasTriggered(string id)
        {
            if (string.IsNullOrEmpty(id))
                return false;

            return Triggered.Contains(id);
        }

        public static void AddTriggered(string id)
        {
            if (string.IsNullOrEmpty(id))
                return;

            if (!Triggered.Contains(id))
            {
                Triggered.Add(id);
            }
        }

        public static void Remove(string id)
        {
            if (string.IsNullOrEmpty(id))
                return;

            Triggered.Remove(id);
        }

        public static void Clear()
        {
            Triggered.Clear();
        }

        /// <summary>
        /// Returns a copy, so changing the list does not change the set.
        /// </summary>
        public static List<string> GetSaveList()
        {
            return new List<string>(Triggered);
        }

        /// <summary>
        /// Replaces the whole set. A null list leaves the set empty.
        /// </summary>
        public static void LoadFromList(List<string> data)
        {
            Triggered.Clear();

            if (data == null)
                return;

            foreach (var id in data)
            {
                if (!string.IsNullOrEmpty(id))
                {
                    Triggered.Add(id);
                }
            }
        }
    }
}
