/*
 * Lets a Puppet Sad card die in place of an ally on its side. The prefix on PlayableCard.Die lets
 * the normal death run for sacrifices, for cards already dead, for Puppet Sad cards themselves,
 * and for cards with no living on-board Puppet Sad ally. Otherwise it swaps in ReplaceDeath, which
 * plays the puppet's trigger sequence and then kills the puppet instead, so the original target's
 * Die never runs. ForcedDeaths marks puppets whose death is being forced, so their own Die call
 * passes straight through.
 */
using DiskCardGame;
using HarmonyLib;
using System.Collections;
using System.Collections.Generic;

namespace GALROVIA.SorrowPuppet
{
    [HarmonyPatch(typeof(PlayableCard), "Die")]
    public static class SorrowPuppetDiePatch
    {
        /// <summary>
        /// Holds a puppet only while ReplaceDeath is running that puppet's Die call.
        /// </summary>
        private static readonly HashSet<PlayableCard> ForcedDeaths =
            new HashSet<PlayableCard>();

        public static bool Prefix(
            PlayableCard __instance,
            bool wasSacrifice,
            PlayableCard killer,
            bool playSound,
            ref IEnumerator __result)
        {
            if (__instance == null)
                return true;

            if (ForcedDeaths.Contains(__instance))
                return true;

            if (wasSacrifice)
                return true;

            if (__instance.Dead)
                return true;

            if (IsSorrowPuppet(__instance))
                return true;

            PlayableCard sorrowPuppet =
                FindSorrowPuppet(__instance);

            if (sorrowPuppet == null)
                return true;

            __result =
                ReplaceDeath(
                    __instance,
                    sorrowPuppet,
                    killer,
                    playSound
                );

            // Returning false skips the target's own Die, so the target stays on the board.
            return false;
        }

        private static PlayableCard FindSorrowPuppet(
            PlayableCard target
        )
        {
            if (target == null)
                return null;

            BoardManager boardManager =
                Singleton<BoardManager>.Instance;

            if (boardManager == null)
                return null;

            // Returns the first match in AllSlots order, so with two Puppet Sad cards on one side
            // the earlier one is chosen.
            foreach (CardSlot slot in boardManager.AllSlots)
            {
                if (slot == null)
                    continue;

                PlayableCard card = slot.Card;

                if (card == null)
                    continue;

                if (card.OpponentCard != target.OpponentCard)
                    continue;

                if (!card.OnBoard)
                    continue;

                if (card.Dead)
                    continue;

                if (card == target)
                    continue;

                if (IsSorrowPuppet(card))
                    return card;
            }

            return null;
        }

        private static bool IsSorrowPuppet(
            PlayableCard card
        )
        {
            if (card == null)
                return false;

            return card.GetComponent<SorrowPuppetBehaviour>() != null;
        }

        private static IEnumerator ReplaceDeath(
            PlayableCard target,
            PlayableCard sorrowPuppet,
            PlayableCard killer,
            bool playSound
        )
        {
            if (target == null || sorrowPuppet == null)
                yield break;

            SorrowPuppetBehaviour behaviour =
                sorrowPuppet.GetComponent<SorrowPuppetBehaviour>();

            if (behaviour != null)
            {
                yield return behaviour
                    .TriggerPreSuccessfulSequence();
            }

            ForcedDeaths.Add(sorrowPuppet);

            try
            {
                // The puppet dies as a non-sacrifice, with the original killer and sound setting.
                // For example, an ally struck by an attack while a Puppet Sad sits elsewhere on
                // that side stays alive, and the puppet dies.
                yield return sorrowPuppet.Die(
                    false,
                    killer,
                    playSound
                );
            }
            finally
            {
                // The finally block clears the mark when the Die call finishes or the iterator is
                // disposed.
                ForcedDeaths.Remove(sorrowPuppet);
            }
        }
    }
}
