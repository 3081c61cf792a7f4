/*
 * Tests that a kill by a Blood Strike bearer strengthens its next attack.
 */
using DiskCardGame;
using Xunit;

namespace GALROVIA.Tests.Parts
{
    public class BloodStrikeTests
    {
        [Fact]
        public void KillStoresAnExtraAttack()
        {
            Assert.Contains("sigil Blood Strike (power 5, learned): When [creature] kills, it gains 1 attack.", Loaded.Output);
            // The 2/5 kills a 0/1 on the first turn. A Bullfrog 0/9 is then put in the same lane,
            // and the second player turn strikes it.
            Loaded.Battle("player 0 Squirrel 2/5 Blood Strike", "opponent 0 Squirrel 0/1", "turn player", "opponent 0 Bullfrog 0/9", "turn player");
            // The Bullfrog loses 4 of its 9 health, more than the bearer's base attack of 2.
            Assert.Equal(5, Singleton<BoardManager>.Instance.opponentSlots[0].Card.Health);
        }
    }
}
