// Stand-in for the card game's card spawner putting a new card into the hand, and the opponent queueing a new card for a slot.
using System.Collections;
using System.Collections.Generic;

namespace DiskCardGame
{
    public partial class CardSpawner
    {
        /// <summary>Makes a card from the info, gives it the temporary mods, and adds it to the player's hand.</summary>
        public IEnumerator SpawnCardToHand(CardInfo info, List<CardModificationInfo> temporaryMods = null, float onDrawnTriggerDelay = 0f)
        {
            var card = SpawnPlayableCard(info);
            if (temporaryMods != null) foreach (var mod in temporaryMods) card.AddTemporaryMod(mod);
            yield return Singleton<PlayerHand>.Instance.AddCardToHand(card);
        }
    }

    public partial class Opponent
    {
        /// <summary>Makes a card from the info and queues it for the slot.</summary>
        public IEnumerator QueueCard(CardInfo cardInfo, CardSlot slot, bool doTween = true, bool changeView = true, bool setStartPosition = true)
        {
            var card = CardSpawner.SpawnPlayableCard(cardInfo);
            card.QueuedSlot = slot;
            Queue.Add(card);
            yield break;
        }
    }
}
