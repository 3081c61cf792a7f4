/*
 * Checks that Sweep turns the attack into one damage against every enemy creature, with no
 * full-power hit.
 */
using DiskCardGame;
using Xunit;

namespace GALROVIA.Tests.Parts
{
    public class SweepTests
    {
        [Fact]
        public void TheAttackDealsOneDamageToEveryEnemyCreature()
        {
            Loaded.Battle("player 1 Bullfrog 3/4 Sweep", "opponent 0 Squirrel 0/2", "opponent 1 Squirrel 0/3",
                "opponent 3 Squirrel 0/1", "turn player");
            var board = Singleton<BoardManager>.Instance;
            // Each enemy loses exactly one health: 2 drops to 1 and 3 to 2, and the 1-health card
            // in slot 3 dies. The 3 power reaches neither the blocker across from it nor the
            // player.
            Assert.Equal(1, board.opponentSlots[0].Card.Health);
            Assert.Equal(2, board.opponentSlots[1].Card.Health);
            Assert.Null(board.opponentSlots[3].Card);
            Assert.Equal(0, Singleton<LifeManager>.Instance.OpponentDamage);
        }
    }
}
