/*
 * Implements Puppet Fear as a passive attack modifier: while the card is alive on the board, each
 * card on the same side that sits in a slot adjacent to it gets -1 attack.
 */
using DiskCardGame;
using InscryptionAPI.Card;

namespace GALROVIA.PuppetFear
{
    public class PuppetFearBehaviour : ExtendedAbilityBehaviour
    {
        public override Ability Ability
        {
            get
            {
                return PuppetFearAPI.ability.Id;
            }
        }

        public override int GetPassiveAttackBuff(PlayableCard target)
        {
            if (Card == null)
                return 0;

            if (!Card.OnBoard || Card.Dead)
                return 0;

            if (target == null)
                return 0;

            if (target == Card)
                return 0;

            if (target.OpponentCard != Card.OpponentCard)
                return 0;

            if (Card.Slot == null || target.Slot == null)
                return 0;

            // Example: with this card in the middle of three slots, allies in the two flanking
            // slots each get -1, while the card itself and opposing cards get 0.
            foreach (CardSlot slot in
                Singleton<BoardManager>.Instance
                    .GetAdjacentSlots(Card.Slot))
            {
                if (slot.Card == target)
                {
                    return -1;
                }
            }

            return 0;
        }
    }
}
