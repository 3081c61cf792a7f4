// Stand-in for the card game's bells: Bell Proximity's attack is the number of bells beside the card, and
// Daus strikes back at a card that damages a bell. The base cards that carry them: Daus, its bell, and the
// Bell Proximity card SquidBell.
using System.Collections;

namespace DiskCardGame
{
    public partial class BellProximity : VariableStatBehaviour
    {
        protected override SpecialStatIcon IconType => SpecialStatIcon.Bell;

        protected override int[] GetStatValues()
        {
            int bells = 0;
            // A card off the board counts no bells.
            if (PlayableCard.Slot == null) return new[] { bells, 0 };
            foreach (bool left in new[] { true, false })
            {
                CardSlot slot = Singleton<BoardManager>.Instance.GetAdjacent(PlayableCard.Slot, left);
                if (slot != null && IsBell(slot.Card)) bells++;
            }
            return new[] { bells, 0 };

            bool IsBell(PlayableCard card) => card != null && card.Info.name == "DausBell";
        }
    }

    public partial class Daus : SpecialCardBehaviour
    {
        public override bool RespondsToOtherCardDealtDamage(PlayableCard attacker, int amount, PlayableCard target) =>
            attacker != null && !attacker.Dead && target.Info.name == "DausBell";

        public override IEnumerator OnOtherCardDealtDamage(PlayableCard attacker, int amount, PlayableCard target)
        {
            yield return attacker.TakeDamage(PlayableCard.Attack, PlayableCard);
        }
    }

    public static partial class CardLoader
    {
        /// <summary>A base card with a special ability, and the stat icon it shows if any.</summary>
        private static CardInfo With(CardInfo card, SpecialTriggeredAbility special, SpecialStatIcon icon = SpecialStatIcon.None)
        {
            card.specialAbilities.Add(special);
            card.specialStatIcon = icon;
            return card;
        }
    }
}
