/*
 * Checks Slow Strike. Each hit puts 2 Slow on the struck creature. At 4 Slow that creature loses
 * its next attack, and after that loss it attacks again. The striker's health is the measure of
 * whether the opponent attacked.
 */
using DiskCardGame;
using UnityEngine;
using Xunit;

namespace GALROVIA.Tests.Parts
{
    public class SlowStrikeTests
    {
        [Fact]
        public void TwoHitsOfTwoSlowCostTheStruckCreatureOneAttack()
        {
            // The opponent's Bullfrog takes the first hit and so gains the first 2 Slow.
            string log = SmallSigilsTests.Logged("player 0 Squirrel 1/10 Slow Strike", "opponent 0 Bullfrog 1/10", "turn player", "turn opponent");
            Assert.Contains("Bullfrog gains 2 Slow (2)", log);
            var striker = Singleton<BoardManager>.Instance.playerSlots[0].Card;
            Assert.Equal(9, striker.Health); // 2 Slow: it still attacks
            // Another player hit raises Slow to 4 before the opponent's next turn.
            Engine.Run(Singleton<TurnManager>.Instance.PlayTurn(true));
            Engine.Run(Singleton<TurnManager>.Instance.PlayTurn(false));
            Assert.Equal(9, striker.Health); // 4 Slow: it loses this attack
            Engine.Run(Singleton<TurnManager>.Instance.PlayTurn(false));
            Assert.Equal(8, striker.Health); // 1 Slow left: it attacks again
        }
    }
}
