/*
 * Checks Retribution. Each direct hit on the bearer's player costs the attacker one power, and its
 * dialogue line is printed once. A hit that lands on a card instead costs nothing.
 */
using System.Linq;
using DiskCardGame;
using Xunit;

namespace GALROVIA.Tests.Parts
{
    public class RetributionTests
    {
        /// <summary>
        /// Compared against output lines that carry the "dialogue: " prefix.
        /// </summary>
        private const string Line = "It makes all who commit violence pay the price.";

        [Fact]
        public void EachDirectHitCostsTheAttackerOnePowerAndTheLineShowsOnce()
        {
            Loaded.NoLineSeen();
            string output = Loaded.Battle("player 1 Squirrel 0/2 Retribution", "opponent 0 Bullfrog 3/4", "turn opponent", "turn opponent");
            // The Bullfrog in opponent slot 0 faces an empty player slot 0, so both of its turns
            // are direct hits, and 3 power falls to 1.
            Assert.Equal(1, Singleton<BoardManager>.Instance.opponentSlots[0].Card.Attack);
            Assert.Equal(1, output.Split('\n').Count(l => l.Contains("dialogue: " + Line)));
        }

        [Fact]
        public void HitOnACardIsNotAnswered()
        {
            Loaded.Battle("player 0 Squirrel 0/5", "player 1 Squirrel 0/2 Retribution", "opponent 0 Bullfrog 3/4", "turn opponent");
            // Here the Squirrel in player slot 0 blocks, so the hit lands on a card and the
            // attacker keeps all 3 power.
            Assert.Equal(3, Singleton<BoardManager>.Instance.opponentSlots[0].Card.Attack);
        }
    }
}
