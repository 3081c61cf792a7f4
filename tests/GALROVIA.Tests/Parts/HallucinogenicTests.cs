using System;
using DiskCardGame;
using Xunit;

namespace GALROVIA.Tests.Parts
{
    public class HallucinogenicTests : IDisposable
    {
        // The run's seed as it was before the test, put back after it: the sigil advances it.
        private readonly int runSeed = SaveManager.SaveFile.GetCurrentRandomSeed();
        public void Dispose() => Loaded.SetRunSeed(runSeed);

        [Fact]
        public void AttackOnTheCarrierGoesToASeededRandomSlot()
        {
            Assert.Contains("sigil Hallucinogenic (power 5): When [creature] is about to be attacked, the attacker's target is randomized.", Loaded.Output);
            Loaded.Battle("player 0 Bullfrog 2/5", "opponent 0 Squirrel 0/3 Hallucinogenic", "turn player");
            Assert.Equal(3, Singleton<BoardManager>.Instance.opponentSlots[0].Card.Health);
            // Each reading of the attacker's targets draws once: the combat phase's, and 011's count of the attacks.
            Assert.Equal(runSeed + 2, SaveManager.SaveFile.GetCurrentRandomSeed());
        }
    }
}
