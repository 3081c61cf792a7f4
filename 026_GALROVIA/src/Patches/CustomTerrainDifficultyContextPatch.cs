/*
 * Records the difficulty of the encounter being built (the node's difficulty plus the run's
 * modifier) in per-thread fields while EncounterBuilder.Build runs, so that code called during the
 * build can read it. The prefix saves the previous values in Harmony's __state and the postfix
 * writes them back, so nested builds on one thread each see their own value.
 */
using HarmonyLib;
using DiskCardGame;

namespace GALROVIA.Patches
{
    [HarmonyPatch(typeof(EncounterBuilder), "Build")]
    public static class CustomTerrainDifficultyContextPatch
    {
        /// <summary>
        /// ThreadStatic gives each thread its own copy, which reads as 0 and false on a thread that
        /// never set it.
        /// </summary>
        [System.ThreadStatic]
        private static int currentDifficulty;

        [System.ThreadStatic]
        private static bool hasDifficulty;

        public static int CurrentDifficulty
        {
            get
            {
                return currentDifficulty;
            }
        }

        public static bool HasDifficulty
        {
            get
            {
                return hasDifficulty;
            }
        }

        [HarmonyPrefix]
        public static void Prefix(CardBattleNodeData nodeData, ref BuildState __state)
        {
            __state = new BuildState
            {
                PreviousDifficulty = currentDifficulty,
                PreviousHasDifficulty = hasDifficulty
            };

            // With no node data the flag is cleared so readers use their own fallback, and the
            // postfix still restores the saved values.
            if (nodeData == null)
            {
                hasDifficulty = false;
                return;
            }

            int modifier = 0;
            if (RunState.Run != null)
            {
                modifier = RunState.Run.DifficultyModifier;
            }

            // For example, node difficulty 3 with a run modifier of 2 gives 5; with no active run
            // the modifier stays 0.
            currentDifficulty = nodeData.difficulty + modifier;
            hasDifficulty = true;
        }

        [HarmonyPostfix]
        public static void Postfix(BuildState __state)
        {
            if (__state == null)
            {
                return;
            }

            currentDifficulty = __state.PreviousDifficulty;
            hasDifficulty = __state.PreviousHasDifficulty;
        }

        public class BuildState
        {
            public int PreviousDifficulty;
            public bool PreviousHasDifficulty;
        }
    }
}
