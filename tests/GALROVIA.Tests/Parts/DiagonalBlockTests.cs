/*
 * Checks Diagonal Block, which turns a hit of n under five into 5 minus n and a hit of five or
 * more into nothing.
 */
using DiskCardGame;
using Xunit;

namespace GALROVIA.Tests.Parts
{
    public class DiagonalBlockTests
    {
        [Fact]
        public void DamageTakenBecomesFiveMinusIt()
        {
            // a hit of 2 becomes 3, then a hit of 3 becomes 2
            Loaded.Battle("player 0 Squirrel 0/9 Diagonal Block", "opponent 0 Bullfrog 2/9", "turn opponent",
                "opponent 1 Bullfrog 3/9 Crimson Rush", "turn opponent");
            // Over the two opponent turns the 2-power Bullfrog lands twice for 3 each and the
            // Crimson Rush Bullfrog once for 2, so 9 - 3 - 3 - 2 = 1.
            Assert.Equal(1, Singleton<BoardManager>.Instance.playerSlots[0].Card.Health);
        }

        [Fact]
        public void DamageOfFiveOrMoreBecomesNothing()
        {
            Loaded.Battle("player 0 Squirrel 0/9 Diagonal Block", "opponent 0 Bullfrog 7/9", "turn opponent");
            // The 7-power hit is blocked entirely, so health stays at 9.
            Assert.Equal(9, Singleton<BoardManager>.Instance.playerSlots[0].Card.Health);
        }
    }
}
