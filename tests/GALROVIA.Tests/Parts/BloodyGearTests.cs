/*
 * Tests Bloody Gear. When a card struck by the bearer dies, the player gets a Broken Flesh card
 * whose attack and health equal the number of hits the dead card took. The new card also copies
 * the dead card's tribes and sigils.
 */
using System.Linq;
using DiskCardGame;
using Xunit;

namespace GALROVIA.Tests.Parts
{
    public class BloodyGearTests
    {
        [Fact]
        public void StruckCardDyingGivesBrokenFleshWithItsHitsTribesAndSigils()
        {
            Assert.Contains("sigil Bloody Gear (power 4, learned)", Loaded.Output);
            // The 1/5 hits the Bee 1/2 once on each of two player turns, and the Bee dies on the
            // second hit.
            Loaded.Battle("player 0 Squirrel 1/5 Bloody Gear", "opponent 0 Bee 1/2 Flying", "turn player", "turn player");
            var flesh = Assert.Single(Singleton<PlayerHand>.Instance.CardsInHand);
            Assert.Equal("GALROVIA_BROKEN_FLESH", flesh.Info.name);
            // Two hits give a 2/2.
            Assert.Equal(new[] { 2, 2 }, new[] { flesh.Attack, flesh.Health });
            Assert.Equal(new[] { Tribe.Insect }, flesh.Info.tribes);
            Assert.Equal(new[] { Ability.Flying }, flesh.Info.Abilities.ToArray());
        }

        [Fact]
        public void LethalFirstHitCountsOnce()
        {
            Loaded.Battle("player 0 Squirrel 3/5 Bloody Gear", "opponent 0 Bullfrog 1/2", "turn player");
            var flesh = Assert.Single(Singleton<PlayerHand>.Instance.CardsInHand);
            // A 3-damage hit kills the 1/2 Bullfrog at once, so the card counts one hit, not 3
            // damage, and the flesh is 1/1.
            Assert.Equal(new[] { 1, 1 }, new[] { flesh.Attack, flesh.Health });
        }
    }
}
