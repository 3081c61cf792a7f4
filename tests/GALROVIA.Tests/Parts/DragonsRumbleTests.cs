/*
 * Checks Dragon's Rumble: a combat death hits the enemies once plus once per hit it took, its line
 * shows only the first time, and a sacrifice hits nothing.
 */
using System.Linq;
using DiskCardGame;
using Xunit;

namespace GALROVIA.Tests.Parts
{
    public class DragonsRumbleTests
    {
        private const string Line = "dialogue: It departs, leaving its enemies to suffer the consequences.";

        [Fact]
        public void DeathDealsOneHitPlusOnePerHitTakenToEnemiesAndShowsItsLineOnce()
        {
            // Clearing the seen lines lets the dialogue appear here even if an earlier test
            // already showed it.
            Loaded.NoLineSeen();
            string output = Loaded.Battle("player 0 Squirrel 0/3 Dragon's Rumble", "opponent 0 Bullfrog 1/9", "opponent 3 Bullfrog 0/9",
                "turn opponent", "turn opponent", "turn opponent");
            // three hits taken, the last one killing it: 1 + 3 hits of 1
            Assert.Equal(4, Singleton<BoardManager>.Instance.opponentSlots.Where(s => s.Card != null).Sum(s => 9 - s.Card.Health));
            Assert.Contains(Line, output);
            // This second battle must not show the line, because the first battle has already
            // marked it as seen.
            Assert.DoesNotContain(Line, Loaded.Battle("player 0 Squirrel 0/1 Dragon's Rumble", "opponent 0 Bullfrog 1/9", "turn opponent"));
        }

        [Fact]
        public void SacrificeDealsNoHits()
        {
            Loaded.Battle("player 0 Squirrel 0/3 Dragon's Rumble", "opponent 0 Bullfrog 0/9", "hand Bullfrog", "play 0 1 0");
            // After the sacrifice the enemy still has its full 9 health.
            Assert.Equal(9, Singleton<BoardManager>.Instance.opponentSlots[0].Card.Health);
        }
    }
}
