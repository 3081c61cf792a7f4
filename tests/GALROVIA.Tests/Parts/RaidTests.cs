/*
 * Checks that the Raid sigil adds Speed and that more Speed means more attacks. A card is played
 * and the turn ends, then the log must show Speed going from 2 to 4. The opponent damage total
 * must rise as Speed grows.
 */
using DiskCardGame;
using UnityEngine;
using Xunit;

namespace GALROVIA.Tests.Parts
{
    public class RaidTests
    {
        [Fact]
        public void SpeedFromPlayAndTurnEndGivesAnExtraAttackAtThreeStacks()
        {
            string log = SmallSigilsTests.Logged("player 0 Squirrel 1/5 Raid", "turn player");
            Assert.Contains("Squirrel gains 2 Speed (2)", log);
            Assert.Contains("Squirrel gains 2 Speed (4)", log);
            Assert.Equal(1, Singleton<LifeManager>.Instance.OpponentDamage); // 2 Speed: one attack
            // A second player turn brings Speed to 4, so the running total moves from 1 to 3 by
            // two more attacks.
            Engine.Run(Singleton<TurnManager>.Instance.PlayTurn(true));
            Assert.Equal(3, Singleton<LifeManager>.Instance.OpponentDamage); // 4 Speed: two attacks
        }
    }
}
