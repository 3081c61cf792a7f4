// Stand-in for the card game's tail sigil: a card struck while it still has its tail moves to a free slot
// beside it, leaves a Tail card where it stood, and records that it has lost its tail.
using System.Collections;
using System.Linq;

namespace DiskCardGame
{
    public partial class TailOnHit : AbilityBehaviour
    {
        public override Ability Ability => Ability.TailOnHit;

        public void SetTailLost(bool lost) => tailLost = lost;

        private bool tailLost;

        private CardSlot FreeSlotBeside() => Singleton<BoardManager>.Instance.GetAdjacentSlots(Card.Slot).FirstOrDefault(s => s.Card == null);

        public override bool RespondsToSlotTargetedForAttack(CardSlot slot, PlayableCard attacker) =>
            !tailLost && attacker != null && slot.Card == Card && FreeSlotBeside() != null;

        public override IEnumerator OnSlotTargetedForAttack(CardSlot slot, PlayableCard attacker)
        {
            CardSlot to = FreeSlotBeside();
            yield return PreSuccessfulTriggerSequence();
            yield return Singleton<BoardManager>.Instance.AssignCardToSlot(Card, to);
            yield return Singleton<BoardManager>.Instance.CreateCardInSlot(CardLoader.GetCardByName("Tail"), slot);
            SetTailLost(true);
        }
    }
}
