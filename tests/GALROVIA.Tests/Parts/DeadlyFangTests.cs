/*
 * Checks the poison Deadly Fang gives, read from the log written by SmallSigilsTests.Logged, which
 * shrinks as the attacker's power grows.
 */
using DiskCardGame;
using UnityEngine;
using Xunit;

namespace GALROVIA.Tests.Parts
{
    public class DeadlyFangTests
    {
        [Fact]
        public void OnePowerGivesThreePoisonAndTheTargetDiesAtFour()
        {
            string log = SmallSigilsTests.Logged("player 0 Squirrel 1/5 Deadly Fang", "opponent 0 Bullfrog 0/10", "turn player");
            Assert.Contains("Bullfrog gains 3 Poison (3)", log);
            var target = Singleton<BoardManager>.Instance.opponentSlots[0].Card;
            // Three poison leaves the 10-health Bullfrog alive, but it is dead after one more
            // player turn.
            Assert.False(target.Dead);
            Engine.Run(Singleton<TurnManager>.Instance.PlayTurn(true));
            Assert.True(target.Dead);
        }

        [Fact]
        public void PowerAboveFourGivesNoPoison()
        {
            string log = SmallSigilsTests.Logged("player 0 Squirrel 5/5 Deadly Fang", "opponent 0 Bullfrog 0/10", "turn player");
            // At 5 power the gain is 0, and the log still prints that line.
            Assert.Contains("Bullfrog gains 0 Poison (0)", log);
        }
    }
}
