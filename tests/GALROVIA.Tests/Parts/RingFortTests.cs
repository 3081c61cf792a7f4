/*
 * Checks Ring Fort. Attacks aimed anywhere on the bearer's row are pulled onto it and weakened by
 * one. A flying attacker also cannot pass it, and the dialogue line appears only once.
 */
using System.Linq;
using DiskCardGame;
using Xunit;

namespace GALROVIA.Tests.Parts
{
    public class RingFortTests
    {
        private const string Line = "A pitiful creature... yet this time, it managed to protect everything.";

        [Fact]
        public void AttacksOnTheRowAreDrawnToItOneLessAndTheLineShowsOnce()
        {
            Loaded.NoLineSeen();
            string output = Loaded.Battle("player 2 Squirrel 0/5 Ring Fort", "opponent 0 Bullfrog 3/5", "opponent 2 Bullfrog 2/5", "turn opponent");
            // Attacks of 3 and 2 are both drawn to slot 2 and each is cut by one, so 5 health
            // drops by 2 and 1 to 2. Nothing reaches the player.
            Assert.Equal(2, Singleton<BoardManager>.Instance.playerSlots[2].Card.Health);
            Assert.Equal(0, Singleton<LifeManager>.Instance.PlayerDamage);
            Assert.Equal(1, output.Split('\n').Count(l => l.Contains("dialogue: " + Line)));
        }

        [Fact]
        public void AFlyingAttackerDoesNotStrikePastIt()
        {
            Loaded.Battle("player 0 Squirrel 0/5 Ring Fort", "opponent 0 Bullfrog 2/5 Flying", "turn opponent");
            // The 2-power flyer still hits the bearer for one less, leaving 4 of 5 health and no
            // player damage.
            Assert.Equal(4, Singleton<BoardManager>.Instance.playerSlots[0].Card.Health);
            Assert.Equal(0, Singleton<LifeManager>.Instance.PlayerDamage);
        }
    }
}
