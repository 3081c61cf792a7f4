/*
 * Gives a card 2 Speed stacks when it resolves on the board and 2 more at the end of each of its
 * owner's turns, passing the stacks to SmallSigilManager.
 */
using DiskCardGame;
using System.Collections;
using GALROVIA.SmallSigils;

namespace GALROVIA.Raid
{
    public class RaidBehaviour : AbilityBehaviour
    {
        public override Ability Ability => RaidAPI.ability.Id;

        public override bool RespondsToResolveOnBoard()
        {
            return true;
        }

        public override IEnumerator OnResolveOnBoard()
        {
            yield return PreSuccessfulTriggerSequence();
            SmallSigilManager.AddStacks(Card, SmallSigilType.Speed, 2);
            yield return LearnAbility(0.25f);
            yield break;
        }

        public override bool RespondsToTurnEnd(bool playerTurnEnd)
        {
            if (Card != null && !Card.Dead && Card.OnBoard)
            {
                // Matches the turn to the owner: a player card (OpponentCard false) responds when
                // playerTurnEnd is true, and an opponent card responds when it is false.
                return (playerTurnEnd == !Card.OpponentCard);
            }
            return false;
        }

        public override IEnumerator OnTurnEnd(bool playerTurnEnd)
        {
            // Checked again because the card can die or leave the board after the response check.
            if (Card != null && !Card.Dead && Card.OnBoard)
            {
                SmallSigilManager.AddStacks(Card, SmallSigilType.Speed, 2);
            }
            yield break;
        }
    }
}
