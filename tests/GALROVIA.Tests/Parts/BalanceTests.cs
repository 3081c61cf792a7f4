/*
 * Checks the Balance sigil. With a Balance card on the player's side, each ally's Attack and
 * Health both rise to the higher of the two, and each enemy's fall to the lower. A card whose
 * stats already match gets no temporary mod.
 */
using DiskCardGame;
using Xunit;

namespace GALROVIA.Tests.Parts
{
    public class BalanceTests
    {
        [Fact]
        public void PlayedAllyRisesToItsHigherStatAndEnemyFallsToItsLower()
        {
            Assert.Contains("plugin GALROVIA Balance 1.0.0 (GALROVIA.Balance)", Loaded.Output);
            Loaded.Battle("player 0 Squirrel 0/2 Balance", "player 1 Bullfrog 1/3", "opponent 1 Bullfrog 4/2");
            var board = Singleton<BoardManager>.Instance;
            // 1/3 becomes 3/3.
            Assert.Equal((3, 3), (board.playerSlots[1].Card.Attack, board.playerSlots[1].Card.Health));
            // 4/2 becomes 2/2.
            Assert.Equal((2, 2), (board.opponentSlots[1].Card.Attack, board.opponentSlots[1].Card.Health));
            Loaded.Battle("player 0 Squirrel 0/2 Balance", "opponent 1 Bee 0/2");
            // An enemy Bee at 0/2 falls to 0/0 and is gone from the board.
            Assert.Null(Singleton<BoardManager>.Instance.opponentSlots[1].Card);
        }

        [Fact]
        public void CardWithEvenStatsGetsNoMod()
        {
            Loaded.Battle("player 0 Squirrel 0/2 Balance", "player 1 Bullfrog 2/2");
            Assert.Empty(Singleton<BoardManager>.Instance.playerSlots[1].Card.TemporaryMods);
        }
    }
}
