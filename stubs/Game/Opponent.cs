// Stand-in for the card game's opponent: the cards it has queued for its slots, played into the empty
// ones at its turn, and cards sent back from the board into that queue.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace DiskCardGame
{
    public partial class Opponent
    {
        public List<PlayableCard> Queue { get; } = new List<PlayableCard>();

        /// <summary>Plays each queued card whose slot is empty into that slot; the cards played then leave the queue.</summary>
        public IEnumerator PlayCardsInQueue(float tweenLength = 0.1f)
        {
            var played = new List<PlayableCard>();
            foreach (var card in Queue.ToList())
            {
                if (card == null || card.QueuedSlot == null || card.QueuedSlot.Card != null) continue;
                played.Add(card);
                yield return Singleton<BoardManager>.Instance.ResolveCardOnBoard(card, card.QueuedSlot, tweenLength);
            }
            Queue.RemoveAll(played.Contains);
        }
    }

    public partial class TurnManager
    {
        public Opponent Opponent { get; } = new Opponent();
    }

    public partial class PlayableCard
    {
        public CardSlot QueuedSlot { get; set; }
    }

    public partial class BoardManager
    {
        /// <summary>Takes an opponent's card off the board and queues it again for the slot it held.</summary>
        public void ReturnCardToQueue(PlayableCard card, float tweenLength)
        {
            if (card.Slot != null && card.Slot.Card == card) card.Slot.Card = null;
            card.QueuedSlot = card.Slot ?? card.QueuedSlot;
            card.Slot = null;
            Singleton<TurnManager>.Instance.Opponent.Queue.Add(card);
        }
    }
}
