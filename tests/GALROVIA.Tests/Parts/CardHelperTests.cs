using InscryptionAPI.Card;
using DiskCardGame;
using Xunit;

namespace GALROVIA.Tests.Parts
{
    public class CardHelperTests
    {
        private static PlayableCard Player(int slot) => Singleton<BoardManager>.Instance.playerSlots[slot].Card;

        [Fact]
        public void ShieldLayerTurnsTheCardIntoItsOneShieldForm()
        {
            Loaded.Battle("player 0 Bullfrog 1/3 Molting {GALROVIA_BLOOD_BOLETE_ARMOR=true, GALROVIA.ShieldTransform.Normal=Bullfrog, GALROVIA.ShieldTransform.OneShield=Squirrel}",
                "turn player", "turn opponent", "turn player", "turn opponent");
            Assert.Equal("Squirrel", Player(0).Info.name);
            Assert.Equal("Squirrel", Player(0).Info.GetExtendedProperty("GALROVIA.ShieldTransform.OneShield"));
        }
    }
}
