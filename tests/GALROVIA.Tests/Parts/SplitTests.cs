/*
 * Checks Split. When the bearer dies in combat, Skeleton cards with half its stats, rounded down,
 * appear in the slots on either side. Dying outside combat leaves no halves.
 */
using DiskCardGame;
using UnityEngine;
using Xunit;

namespace GALROVIA.Tests.Parts
{
    public class SplitTests
    {
        private static BoardManager Board => Singleton<BoardManager>.Instance;

        [Fact]
        public void KilledInCombatItLeavesHalfStatCardsOnItsLeftAndRight()
        {
            // The Bullfrog's 5 attack kills the 4/4 in slot 1, so 2/2 Skeletons must appear in
            // slots 0 and 2 while slot 1 stays empty.
            Loaded.Battle("player 1 Squirrel 4/4 Split", "opponent 1 Bullfrog 5/9", "turn opponent");
            Assert.Null(Board.playerSlots[1].Card);
            foreach (var slot in new[] { Board.playerSlots[0], Board.playerSlots[2] })
                Assert.Equal(("Skeleton", 2, 2), (slot.Card.Info.name, slot.Card.Attack, slot.Card.Health));
        }

        [Fact]
        public void HalvesOfAGrownCardLandOnTheHalvedStats()
        {
            Loaded.Battle("player 0 Squirrel", "hand Otter 2/2 Split, Gorebound", "play 0 1 0", "opponent 1 Bullfrog 5/9", "turn opponent");
            // Only slot 0 is read; halving 3/3 and rounding down gives the expected 1/1.
            Assert.Equal((1, 1), (Board.playerSlots[0].Card.Attack, Board.playerSlots[0].Card.Health)); // from 3/3; the copied +1/+1 counted
        }

        [Fact]
        public void DeathOutsideCombatLeavesNothing()
        {
            Loaded.Battle("player 1 Squirrel 4/4 Split");
            // Die(false) kills the card directly rather than through an attack, so every player
            // slot must end up empty with no Skeletons made.
            Engine.Run(Board.playerSlots[1].Card.Die(false));
            Assert.All(Board.playerSlots, slot => Assert.Null(slot.Card));
        }
    }
}
