/*
 * Checks the tribes added at startup. The first two tests read only the startup text in
 * Loaded.Output. They look for six new tribes offered in the tribe choice and for named base cards
 * listed under their tribes. The last two start a battle and read the placed cards from
 * BoardManager to check their tribes and background textures.
 */
using System.Linq;
using DiskCardGame;
using InscryptionAPI.Card;
using Xunit;

namespace GALROVIA.Tests.Parts
{
    public class TribesTests
    {
        [Fact]
        public void StartAddsTheSixTribesToTheTribeChoice()
        {
            // Each of the six names must appear on its own indented line, so a missing or renamed
            // tribe fails here.
            foreach (var tribe in new[] { "Feline", "Plant", "Crustacean", "Magic", "Water", "Mollusca" })
                Assert.Contains($"  tribe {tribe}, offered in the tribe choice", Loaded.Output);
        }

        [Fact]
        public void StartPutsTheNamedBaseCardsIntoTheirTribes()
        {
            Assert.Contains("  card Cat tribes: Feline", Loaded.Output);
            Assert.Contains("  card Tree_SnowCovered tribes: Plant", Loaded.Output);
            Assert.Contains("  card Kraken tribes: Water, Mollusca", Loaded.Output);
            // Hodag is expected under Hooved, which is not one of the six tribes added here.
            Assert.Contains("  card Hodag tribes: Hooved", Loaded.Output);
        }

        [Fact]
        public void ACardOfTheGameCarriesItsNewTribeOnTheBoard()
        {
            Loaded.Battle("player 0 SquidBell");
            // Single throws if NewTribes has no entry or several entries with that name, so a
            // duplicate registration also fails.
            var water = TribeManager.NewTribes.Single(t => t.name == "Water").tribe;
            var mollusca = TribeManager.NewTribes.Single(t => t.name == "Mollusca").tribe;
            // Assert.Equal compares the sequences in order, so Water must come before Mollusca.
            Assert.Equal(new[] { water, mollusca }, Singleton<BoardManager>.Instance.playerSlots[0].Card.Info.tribes);
        }

        [Fact]
        public void TheEightNamedCardsShowTheirBackgrounds()
        {
            var output = Loaded.Battle("player 0 GALROVIA_NEPENTHES", "player 1 GALROVIA_STRANGLEVIEN", "player 2 GALROVIA_GEARGRASS", "player 3 GALROVIA_HOLLOWGAZE",
                "opponent 0 GALROVIA_RATATOSK", "opponent 1 GALROVIA_NIDHOGG", "opponent 2 GALROVIA_VEDRFOLNIR", "opponent 3 GALROVIA_SIREN");
            var board = Singleton<BoardManager>.Instance;
            // Slots are read player 0 to 3, then opponent 0 to 3. Stripping the "GalroVia_" prefix
            // and "_Background" suffix turns "GalroVia_Eerie_Forest_Background" into
            // "Eerie_Forest".
            Assert.Equal(new[] { "Plant", "Plant", "Plant", "Eerie_Forest", "Myth", "Myth", "Myth", "Myth" },
                board.playerSlots.Concat(board.opponentSlots).Select(s => s.Card.RenderInfo.baseTextureOverride.name.Replace("GalroVia_", "").Replace("_Background", "")));
            Assert.Contains("GALROVIA_HOLLOWGAZE 1/1 (background GalroVia_Eerie_Forest_Background)", output);
        }
    }
}
