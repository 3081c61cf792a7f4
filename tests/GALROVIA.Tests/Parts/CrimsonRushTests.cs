/*
 * Checks that Crimson Rush aims at the first enemy rather than the slot opposite, and that each
 * kill gives it another attack.
 */
using DiskCardGame;
using UnityEngine;
using Xunit;

namespace GALROVIA.Tests.Parts
{
    public class CrimsonRushTests
    {
        [Fact]
        public void AttacksTheFirstEnemyAndGainsABonusAttackPerKill()
        {
            Loaded.Battle("player 2 Bullfrog 2/5 Crimson Rush", "opponent 0 Squirrel 0/1", "opponent 1 Squirrel 0/2",
                "opponent 3 Squirrel 0/2", "turn player");
            var board = Singleton<BoardManager>.Instance;
            // The scripted turn has already removed the 0/1 Squirrel in slot 0, while the 0/2 in
            // slot 1 is still standing.
            Assert.Null(board.opponentSlots[0].Card);
            Assert.NotNull(board.opponentSlots[1].Card);
            Engine.Run(Singleton<TurnManager>.Instance.PlayTurn(true));
            // On the next turn the kill in slot 1 leads to a strike on slot 3, and no damage ever
            // reaches the scales.
            Assert.Null(board.opponentSlots[1].Card);
            Assert.Null(board.opponentSlots[3].Card);
            Assert.Equal(0, Singleton<LifeManager>.Instance.OpponentDamage);
        }
    }
}
