/*
 * Adds a card to the current run's player deck. It does nothing when the card, the run or the deck
 * is null.
 */
using DiskCardGame;
using UnityEngine;

namespace GALROVIA.CardTraits
{
    public static class CarnivalMasterFusionManager
    {
        public static void AddCard(CardInfo card)
        {
            if (card == null)
                return;

            if (RunState.Run == null)
                return;

            var deck = RunState.Run.playerDeck;

            if (deck == null)
                return;

            deck.AddCard(card);
        }
    }
}
