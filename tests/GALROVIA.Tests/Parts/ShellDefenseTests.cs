/*
 * Checks Shell Defense. A 1-damage hit is stopped and sent back to the attacker, while a larger
 * hit passes through. A shelled attacker in turn absorbs the returned point, and both cards are
 * read after one opponent turn.
 */
using DiskCardGame;
using Xunit;

namespace GALROVIA.Tests.Parts
{
    public class ShellDefenseTests
    {
        private static BoardManager Board => Singleton<BoardManager>.Instance;

        [Fact]
        public void OneDamageIsPreventedAndDealtToTheAttacker()
        {
            Loaded.Battle("player 0 Squirrel 0/2 Shell Defense", "opponent 0 Bullfrog 1/2", "turn opponent");
            // The 1-damage hit is fully prevented and returned, so the bearer stays at 2 and the
            // attacker drops from 2 to 1.
            Assert.Equal(2, Board.playerSlots[0].Card.Health);
            Assert.Equal(1, Board.opponentSlots[0].Card.Health);
        }

        [Fact]
        public void TwoDamageGoesThrough()
        {
            Loaded.Battle("player 0 Squirrel 0/3 Shell Defense", "opponent 0 Bullfrog 2/3", "turn opponent");
            // A 2-damage hit is not prevented: the bearer loses 2 of 3 health and the attacker
            // takes nothing back.
            Assert.Equal(1, Board.playerSlots[0].Card.Health);
            Assert.Equal(3, Board.opponentSlots[0].Card.Health);
        }

        [Fact]
        public void AShelledAttackerAbsorbsTheReturnedDamage()
        {
            Loaded.Battle("player 0 Squirrel 0/2 Shell Defense", "opponent 0 Bullfrog 1/2 Shell Defense", "turn opponent");
            // The returned point meets the attacker's own Shell Defense, so both cards keep their
            // full 2 health.
            Assert.Equal(2, Board.playerSlots[0].Card.Health);
            Assert.Equal(2, Board.opponentSlots[0].Card.Health);
        }
    }
}
