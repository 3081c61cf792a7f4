/*
 * Checks that Death Spray poisons an enemy when it dies in combat, but not when it is sacrificed.
 */
using DiskCardGame;
using Xunit;

namespace GALROVIA.Tests.Parts
{
    public class DeathSprayTests
    {
        [Fact]
        public void DeathGivesFourPoisonToAnEnemyWhichDies()
        {
            string log = SmallSigilsTests.Logged("player 0 Squirrel 0/1 Death Spray", "opponent 0 Bullfrog 1/3", "turn opponent");
            Assert.Contains("Bullfrog gains 4 Poison (4)", log);
            // Four poison is enough to clear the 3-health Bullfrog from its slot.
            Assert.Null(Singleton<BoardManager>.Instance.opponentSlots[0].Card);
        }

        [Fact]
        public void SacrificeGivesNoPoison()
        {
            Loaded.Battle("player 0 Squirrel 0/1 Death Spray", "opponent 0 Bullfrog 1/3", "hand Bullfrog", "play 0 1 0");
            // Sacrificing the Squirrel to play the Bullfrog from hand is also a death, yet the
            // enemy stays on the board.
            Assert.NotNull(Singleton<BoardManager>.Instance.opponentSlots[0].Card);
        }
    }
}
