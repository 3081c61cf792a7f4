/*
 * Checks that a kill by Devouring Maw adds the victim's stats and sigils to the killer.
 */
using DiskCardGame;
using Xunit;

namespace GALROVIA.Tests.Parts
{
    public class DevouringMawTests
    {
        [Fact]
        public void KillTakesTheVictimsStatsAndSigils()
        {
            Loaded.Battle("player 0 Bullfrog 3/3 Devouring Maw", "opponent 0 Squirrel 1/2 Fighter", "turn player");
            var card = Singleton<BoardManager>.Instance.playerSlots[0].Card;
            // The 3/3 killer plus the 1/2 victim gives 4/5, and Fighter is carried over as well.
            Assert.Equal(4, card.Attack);
            Assert.Equal(5, card.Health);
            Assert.Contains(card.GetAbilities(), a => AbilitiesUtil.GetInfo(a).rulebookName == "Fighter");
        }
    }
}
