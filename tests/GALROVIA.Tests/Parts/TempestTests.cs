/*
 * Checks Tempest. A flying ally gives the bearer one more attack, and a second copy of Tempest on
 * the same card adds nothing.
 */
using DiskCardGame;
using Xunit;

namespace GALROVIA.Tests.Parts
{
    public class TempestTests
    {
        [Fact]
        public void AFlyingAllyGivesOneMoreAttack()
        {
            Loaded.Battle("player 0 Squirrel 1/1 Tempest", "player 1 Squirrel 0/1 Flying", "opponent 0 Bullfrog 1/5", "turn player");
            // Two attacks of 1 power take the Bullfrog from 5 to 3 health.
            Assert.Equal(3, Singleton<BoardManager>.Instance.opponentSlots[0].Card.Health);
        }

        [Fact]
        public void TempestTwiceOnACardDoesNotStack()
        {
            Loaded.Battle("player 0 Squirrel 1/1 Tempest, Tempest", "player 1 Squirrel 0/1 Flying", "opponent 0 Bullfrog 1/5", "turn player");
            // The same 3 as with one Tempest, so the second copy gives no third attack.
            Assert.Equal(3, Singleton<BoardManager>.Instance.opponentSlots[0].Card.Health);
        }
    }
}
