// Stand-in for the card game's Sprinter (Strafe: at its owner's turn end the card steps one slot, turning
// at the edge or at a card) and Waterborne (Submerge: under the water at its owner's turn end, back up at
// its owner's next upkeep, face down meanwhile), and their rulebook entries.
using System.Collections;

namespace DiskCardGame
{
    public partial class Strafe : AbilityBehaviour
    {
        public override Ability Ability => Ability.Strafe;
        protected bool movingLeft;

        public override bool RespondsToTurnEnd(bool playerTurnEnd) => Card.OpponentCard != playerTurnEnd;

        public override IEnumerator OnTurnEnd(bool playerTurnEnd)
        {
            var board = Singleton<BoardManager>.Instance;
            yield return DoStrafe(board.GetAdjacent(Card.Slot, true), board.GetAdjacent(Card.Slot, false));
        }

        protected virtual IEnumerator DoStrafe(CardSlot toLeft, CardSlot toRight)
        {
            bool leftValid = toLeft != null && toLeft.Card == null;
            bool rightValid = toRight != null && toRight.Card == null;
            if (movingLeft && !leftValid) movingLeft = false;
            if (!movingLeft && !rightValid) movingLeft = true;
            CardSlot destination = movingLeft ? toLeft : toRight;
            yield return MoveToSlot(destination, destination != null && destination.Card == null);
        }

        protected IEnumerator MoveToSlot(CardSlot destination, bool destinationValid)
        {
            if (!destinationValid)
            {
                Card.Anim.StrongNegationEffect();
                yield break;
            }
            yield return Singleton<BoardManager>.Instance.AssignCardToSlot(Card, destination);
        }
    }

    public partial class Submerge : AbilityBehaviour
    {
        public override Ability Ability => Ability.Submerge;

        /// <summary>Only while the card has the sigil: one granted (a blessing, a slot) may be gone by then.</summary>
        public override bool RespondsToTurnEnd(bool playerTurnEnd) => Card.OpponentCard != playerTurnEnd && Card.HasAbility(Ability.Submerge);

        public override IEnumerator OnTurnEnd(bool playerTurnEnd)
        {
            Card.SetFaceDown(true);
            yield break;
        }

        /// <summary>A card under the water comes up, whichever behaviour put it under (a card that changed form has a new one).</summary>
        public override bool RespondsToUpkeep(bool playerUpkeep) => Card.FaceDown && Card.OpponentCard != playerUpkeep;

        public override IEnumerator OnUpkeep(bool playerUpkeep) => OnResurface();

        public IEnumerator OnResurface()
        {
            Card.SetFaceDown(false);
            yield break;
        }
    }

    public static partial class AbilitiesUtil
    {
        private static void AddMovementSigils()
        {
            AllData.Add(BaseInfo(Ability.Strafe, 2, AbilityMetaCategory.Part1Rulebook, AbilityMetaCategory.Part1Modular));
            AllData.Add(BaseInfo(Ability.Submerge, 1, AbilityMetaCategory.Part1Rulebook, AbilityMetaCategory.Part1Modular));
            BehaviourTypes[Ability.Strafe] = typeof(Strafe);
            BehaviourTypes[Ability.Submerge] = typeof(Submerge);
            AllData.Add(BaseInfo(Ability.TailOnHit, 1, AbilityMetaCategory.Part1Rulebook));
            BehaviourTypes[Ability.TailOnHit] = typeof(TailOnHit);
        }
    }
}
