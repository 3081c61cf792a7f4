// Stand-in for the card game's upkeep of a card in play: each card on the board takes its upkeep, which
// sends the upkeep trigger to its own sigils.
using System.Collections;

namespace DiskCardGame
{
    public partial class PlayableCard
    {
        public IEnumerator OnUpkeep(bool playerUpkeep)
        {
            if (TriggerHandler.RespondsToTrigger(Trigger.Upkeep, playerUpkeep))
                yield return TriggerHandler.OnTrigger(Trigger.Upkeep, playerUpkeep);
        }
    }
}
