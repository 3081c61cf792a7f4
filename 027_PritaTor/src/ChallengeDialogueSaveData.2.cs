/*
 * Keeps, in memory, the set of challenge names whose first-time dialogue has played. GetSaveList
 * and LoadFromList convert it to and from a plain list for saving, and loading replaces the whole
 * set.
 */
using GALROVIA.Dialogue;
using System;
using System.Collections.Generic;
using static GALROVIA.Dialogue.GALROVIA_SaveManager;
using UnityEngine;

namespace PritaTor
{
    public static class ChallengeDialogueSaveData
    {
        /// <summary>
        /// A HashSet makes a repeated AddTriggered a no-op. Names compare ordinally and
        /// case-sensitively.
        /// </summary>
        private static readonly HashSet<string> TriggeredChallenges =
            new HashSet<string>();

        public static bool HasTriggered(string challengeName)
        {
            if (string.IsNullOrEmpty(challengeName))
                return false;

            return TriggeredChallenges.Contains(challengeName);
        }

        public static void AddTriggered(string challengeName)
        {
            if (string.IsNullOrEmpty(challengeName))
                return;

            TriggeredChallenges.Add(challengeName);
        }

        public static List<string> GetSaveList()
        {
            return new List<string>(TriggeredChallenges);
        }

        public static void LoadFromList(List<string> list)
        {
            // Cleared first, so a null list loads as an empty set. Null or empty entries are
            // dropped.
            TriggeredChallenges.Clear();

            if (list == null)
                return;

            foreach (string s in list)
            {
                if (!string.IsNullOrEmpty(s))
                    TriggeredChallenges.Add(s);
            }
        }
    }
}
