/*
 * Checks that Vampire heals its bearer by one when it deals damage, and never above its maximum
 * health.
 */
using DiskCardGame;
using Xunit;

namespace GALROVIA.Tests.Parts
{
    public class VampireTests
    {
        [Fact]
        public void VampireHealsOneWhenItDealsDamage()
        {
            Loaded.Battle("player 0 Squirrel 2/3 Vampire", "opponent 0 Bullfrog 1/5", "turn opponent", "turn player");
            var board = Singleton<BoardManager>.Instance;
            // The opponent's 1 damage takes the bearer from 3 to 2, and its own 2-damage hit heals
            // it back to 3. The Bullfrog falls from 5 to 3.
            Assert.Equal(3, board.playerSlots[0].Card.Health);
            Assert.Equal(3, board.opponentSlots[0].Card.Health);
        }

        [Fact]
        public void VampireAtFullHealthStaysAtItsMax()
        {
            Loaded.Battle("player 0 Squirrel 2/3 Vampire", "opponent 0 Bullfrog 1/5", "turn player");
            // Dealing damage at its full 3 health leaves the bearer at 3, so the heal is capped.
            Assert.Equal(3, Singleton<BoardManager>.Instance.playerSlots[0].Card.Health);
        }
    }
}
