/*
 * Checks the Royalty stat icon, which sets attack from the number of different tribes on the
 * board. Doubling is the default, and a per-card RoyaltyBonus value given in braces replaces it.
 */
using DiskCardGame;
using Xunit;

namespace GALROVIA.Tests.Parts
{
    public class RoyaltyTests
    {
        [Fact]
        public void AttackIsTwiceTheTribesOnTheBoard()
        {
            Assert.Contains("stat icon Royalty: This creature's attack is determined by the number of different tribes present on the board.", Loaded.Output);
            Loaded.Battle("player 0 Squirrel 0/2 Royalty", "opponent 0 Bee 0/5", "turn player");
            var board = Singleton<BoardManager>.Instance;
            // The board's two tribes are doubled to 4 attack, and the Bee's 5 health falls to 1
            // after the player's attack.
            Assert.Equal(4, board.playerSlots[0].Card.Attack);
            Assert.Equal(1, board.opponentSlots[0].Card.Health);
        }

        [Fact]
        public void RoyaltyBonusReplacesTheDoubling()
        {
            Loaded.Battle("player 0 Squirrel 0/2 Royalty {GALROVIA.RoyaltyBonus=1}", "opponent 0 Bee 0/5");
            // With RoyaltyBonus set to 1 the same board gives 3, not 4. The bonus is added to the
            // tribe count instead of doubling it.
            Assert.Equal(3, Singleton<BoardManager>.Instance.playerSlots[0].Card.Attack);
        }
    }
}
