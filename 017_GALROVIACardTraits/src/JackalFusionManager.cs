/*
 * Updates the run deck after a jackal fusion. It removes cards by the names of the jackal and wolf
 * cards and adds the result, skipping any null argument, and does nothing when there is no run or
 * no deck.
 */
using DiskCardGame;
using UnityEngine;

namespace GALROVIA.CardTraits
{
    public static class JackalFusionManager
    {
        public static void ReplaceDeckCards(
            CardInfo jackal,
            CardInfo wolf,
            CardInfo result)
        {
            if (RunState.Run == null)
                return;

            var deck = RunState.Run.playerDeck;

            if (deck == null)
                return;

            if (jackal != null)
            {
                deck.RemoveCardByName(
                    jackal.name
                );
            }

            if (wolf != null)
            {
                deck.RemoveCardByName(
                    wolf.name
                );
            }

            if (result != null)
            {
                deck.AddCard(result);
            }
        }
    }
}
