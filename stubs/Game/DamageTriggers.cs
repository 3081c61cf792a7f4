// Stand-in for the card game's trigger sent to every card on the board when a card deals damage to another.
using System.Collections;

namespace DiskCardGame
{
    public partial class TriggerReceiver
    {
        public virtual bool RespondsToDealDamageToOtherCard(PlayableCard attacker, int amount, PlayableCard target) => false;
        public virtual IEnumerator OnDealDamageToOtherCard(PlayableCard attacker, int amount, PlayableCard target) { yield break; }
    }
}
