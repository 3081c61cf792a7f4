/*
 * Checks the Blitz sigil. An attacked Blitz card strikes the attacker and moves to an empty
 * neighbouring slot, so the blow lands on its owner. With no empty neighbour, it stays, takes the
 * hit and strikes nothing.
 */
using DiskCardGame;
using Xunit;

namespace GALROVIA.Tests.Parts
{
    public class BlitzTests
    {
        [Fact]
        public void AttackedCardHitsTheAttackerAndMovesToAnEmptyNeighbour()
        {
            Assert.Contains("plugin GALROVIA Blitz 1.0.0 (GALROVIA.Blitz)", Loaded.Output);
            Loaded.Battle("opponent 0 Bullfrog 1/2 Blitz", "player 0 Bullfrog 1/3", "turn player");
            var board = Singleton<BoardManager>.Instance;
            Assert.Null(board.opponentSlots[0].Card);
            // The Blitz card moved to slot 1 with its 2 Health untouched.
            Assert.Equal(2, board.opponentSlots[1].Card.Health);
            Assert.Equal(2, board.playerSlots[0].Card.Health);
            Assert.Equal(1, Singleton<LifeManager>.Instance.OpponentDamage);
        }

        [Fact]
        public void CardBoxedInOnBothSidesStaysAndTakesTheHit()
        {
            Loaded.Battle("opponent 0 Squirrel", "opponent 1 Bullfrog 1/2 Blitz", "opponent 2 Squirrel", "player 1 Bullfrog 1/3", "turn player");
            var board = Singleton<BoardManager>.Instance;
            Assert.Equal(1, board.opponentSlots[1].Card.Health);
            Assert.Equal(3, board.playerSlots[1].Card.Health);
        }
    }
}
