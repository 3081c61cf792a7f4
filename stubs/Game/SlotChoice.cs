// Stand-in for the card game's choice of a slot while the player holds a card from the hand over the
// board: the valid slots wait for the player's click, then the card is played there.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace DiskCardGame
{
    public partial class CardModificationInfo
    {
        public bool fromCardMerge;
    }

    public partial class CardAnimationController
    {
        public void SetSelectedToPlay(bool selected) { }
    }

    public partial class PlayerHand
    {
        public PlayableCard ChoosingSlotCard { get; private set; }

        private void Update() => ManagedUpdate();

        /// <summary>The hand's work each frame; nothing to do here.</summary>
        public void ManagedUpdate() { }

        /// <summary>Holds the card over the board to choose among the empty slots and those of its sacrifices, then plays it there.</summary>
        public IEnumerator SelectSlotForCard(PlayableCard card, List<CardSlot> sacrifices)
        {
            var board = Singleton<BoardManager>.Instance;
            ChoosingSlotCard = card;
            yield return board.ChooseSlot(board.PlayerSlotsCopy.Where(s => s.Card == null || sacrifices.Contains(s)).ToList(), true);
            ChoosingSlotCard = null;
            if (board.LastSelectedSlot != null)
                yield return PlayCardOnSlot(card, board.LastSelectedSlot, sacrifices);
        }
    }

    public partial class BoardManager
    {
        private List<CardSlot> choosingFrom;
        private bool choiceCancelled;
        public CardSlot LastSelectedSlot { get; private set; }

        /// <summary>Waits until the player clicks one of the valid slots, or gives up the choice.</summary>
        public IEnumerator ChooseSlot(List<CardSlot> validSlots, bool canCancel)
        {
            LastSelectedSlot = null;
            choiceCancelled = false;
            choosingFrom = validSlots;
            yield return new WaitUntil(() => LastSelectedSlot != null || (canCancel && choiceCancelled));
            choosingFrom = null;
        }

        /// <summary>The player's click on a slot: it is chosen if it is one of the valid slots.</summary>
        public void OnSlotSelected(CardSlot slot)
        {
            if (choosingFrom != null && choosingFrom.Contains(slot)) LastSelectedSlot = slot;
        }

        /// <summary>The player gives up the choice of a slot.</summary>
        public void CancelSlotSelection() => choiceCancelled = true;
    }
}
