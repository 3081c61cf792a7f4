/*
 * Checks from the battle log that a kill by a Bloodlust Rising bearer gives the killer 2 Gluttony.
 */
using Xunit;

namespace GALROVIA.Tests.Parts
{
    public class BloodlustRisingTests
    {
        [Fact]
        public void KillGivesTheKillerTwoGluttony()
        {
            string log = SmallSigilsTests.Logged("player 0 Squirrel 2/5 Bloodlust Rising", "opponent 0 Bullfrog 0/1", "turn player");
            Assert.Contains("Squirrel gains 2 Gluttony (2)", log);
        }
    }
}
