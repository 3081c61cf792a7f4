/*
 * Checks that Redirect Strike sends overkill damage to the opposing player's life total, with the
 * bearer on either side of the board.
 */
using DiskCardGame;
using Xunit;

namespace GALROVIA.Tests.Parts
{
    public class RedirectStrikeTests
    {
        [Fact]
        public void OverkillFromTheBearerGoesToTheOpposingPlayer()
        {
            Assert.Contains("sigil Redirect Strike (power 4): [creature] excess damage is dealt directly to the player.", Loaded.Output);
            Loaded.Battle("player 0 Bullfrog 3/2 Redirect Strike", "opponent 0 Squirrel 0/1", "turn player");
            // 3 power into a 1-health blocker leaves 2 excess, which is the opponent damage
            // expected.
            Assert.Equal(2, Singleton<LifeManager>.Instance.OpponentDamage);
        }

        [Fact]
        public void AnOpponentBearerRedirectsToThePlayer()
        {
            Loaded.Battle("player 0 Squirrel 0/1", "opponent 0 Bullfrog 4/2 Redirect Strike", "turn opponent");
            // 4 power against 1 health leaves 3 excess, counted against the player this time.
            Assert.Equal(3, Singleton<LifeManager>.Instance.PlayerDamage);
        }
    }
}
