using DiskCardGame;
using Xunit;

namespace GALROVIA.Tests.Parts
{
    public class HallucinogenicTests
    {
        [Fact]
        public void AttackOnTheCarrierGoesToASeededRandomSlot()
        {
            Assert.Contains("sigil Hallucinogenic (power 5): When [creature] is about to be attacked, the attacker's target is randomized.", Loaded.Output);
            int seed = SaveManager.SaveFile.GetCurrentRandomSeed();
            Loaded.Battle("player 0 Bullfrog 2/5", "opponent 0 Squirrel 0/3 Hallucinogenic", "turn player");
            Assert.Equal(3, Singleton<BoardManager>.Instance.opponentSlots[0].Card.Health);
            Assert.Equal(seed + 1, SaveManager.SaveFile.GetCurrentRandomSeed());
        }
    }
}
