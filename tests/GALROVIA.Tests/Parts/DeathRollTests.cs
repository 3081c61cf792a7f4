using DiskCardGame;
using Xunit;

namespace GALROVIA.Tests.Parts
{
    public class DeathRollTests
    {
        [Fact]
        public void UpkeepHitsTheOpposingCardOncePlusOncePerPastAttack()
        {
            Loaded.Battle("player 0 Bullfrog 1/9 Death Roll", "opponent 0 Bullfrog 0/9", "turn player", "turn player");
            // turn 1: 1 upkeep hit and 1 attack; turn 2: 2 upkeep hits and 1 attack
            Assert.Equal(4, Singleton<BoardManager>.Instance.opponentSlots[0].Card.Health);
        }
    }
}
