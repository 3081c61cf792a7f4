// Stand-in for the card game's card spawner putting a new card into the hand (the opponent queueing a new card is in ExtraCombat.cs).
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

}
