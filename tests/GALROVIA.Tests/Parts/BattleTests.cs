/*
 * Checks the added battles: the printed encounter list, and which blueprint and turn cards a
 * region and difficulty draw. It also checks that custom terrain keeps to its allowed side and
 * difficulties, that terrain reaches the Gnome boon, and when surrender is offered. Tests set the
 * run seed so draws repeat, and Dispose restores the seed, the region and the test terrain card
 * list.
 */
using System;
using System.Linq;
using DiskCardGame;
using InscryptionAPI.Card;
using Xunit;

namespace GALROVIA.Tests.Parts
{
    public class BattleTests : IDisposable
    {
        // The run's seed and map region as they were before the test, put back after it.
        private readonly int runSeed = SaveManager.SaveFile.GetCurrentRandomSeed();
        private readonly RegionData runRegion = RunState.CurrentMapRegion;

        public void Dispose()
        {
            Loaded.SetRunSeed(runSeed);
            RunState.CurrentMapRegion = runRegion;
            CardLoader.AllData.RemoveAll(c => c.name == "TEST_TERRAIN");
        }

        /// <summary>The seed that the next battle draws with: the battle in progress ends first, which moves the seed on by one.</summary>
        private static void NextBattleSeed(int seed) => Loaded.SetRunSeed(seed - 1);

        private static Opponent Foe => Singleton<TurnManager>.Instance.Opponent;

        [Fact]
        public void EncountersJoinTheirRegionsAndPlayTheCardsOfTheirBand()
        {
            Assert.Contains("encounter GALROVIA_BATTLE_MOSQUITO (difficulty 4-20) in Forest, Wetlands, Alpine", Loaded.Output);
            // The load output must list twelve encounters, counted by their two-space indent.
            Assert.Equal(12, Loaded.Output.Split('\n').Count(l => l.StartsWith("  encounter GALROVIA_BATTLE_")));
            NextBattleSeed(0);
            Loaded.Battle("battle Alpine 15");
            Assert.Equal("GALROVIA_BATTLE_MOSQUITO", Foe.Blueprint.name);
            // At difficulty 15 the Mosquito battle's queue holds exactly one card, the one its
            // band gives.
            Assert.Equal("GALROVIA_MOSQUITO_DUKE_2", Assert.Single(Foe.Queue).Info.name);
        }

        [Fact]
        public void ABlueprintOutOfItsBandIsPickedAgain()
        {
            NextBattleSeed(0);
            Loaded.Battle("battle Forest 10");
            Assert.Equal("GALROVIA_BATTLE_MOSQUITO", Foe.Blueprint.name);
            // Difficulty 3 is below the Mosquito's 4-20, so whatever blueprint comes must cover 3.
            Loaded.Battle("battle Forest 3");
            Assert.InRange(3, Foe.Blueprint.minDifficulty, Foe.Blueprint.maxDifficulty);
        }

        [Fact]
        public void CustomTerrainStaysOnTheSideItAllows()
        {
            CardManager.New("GALROVIA", "TEST_TERRAIN", "Test Terrain", 0, 2).traits.Add(Trait.Terrain);
            // With this seed the terrain drawn for both sides is the custom card.
            NextBattleSeed(9);
            // The extended properties make the card terrain only for difficulties 2 to 5 and only
            // on the opponent's side; Forest 3 falls inside that band.
            Loaded.Battle("card TEST_TERRAIN {GALROVIA_CanAppearAsTerrain=true, GALROVIA_TerrainDifficulty=2,5, GALROVIA_TerrainSide=Opponent}", "battle Forest 3");
            var board = Singleton<BoardManager>.Instance;
            Assert.Equal("TEST_TERRAIN", board.opponentSlots[1].Card.Info.name);
            // The player's side, which the card may not take, gets a Tree or Stump instead.
            Assert.Contains(board.playerSlots[1].Card.Info.name, new[] { "Tree", "Stump" });
            // Out of its difficulty band it is not terrain at all.
            Loaded.Battle("battle Forest 10");
            Assert.DoesNotContain(Singleton<BoardManager>.Instance.AllSlotsCopy, s => s.Card?.Info.name == "TEST_TERRAIN");
        }

        [Fact]
        public void TheTerrainPoolFeedsTheGnomeBoon()
        {
            var gnome = BoonsUtil.AllData.Single(b => b.displayedName == "Gnome").type;
            RunState.Run.playerDeck.AddBoon(gnome);
            // The boon is taken off in finally, so a failed assert does not leave it in the shared
            // run's deck.
            try
            {
                Loaded.Battle("battle Wetlands 3");
                // With the boon, the hand gains a DeadTree or Stump.
                Assert.Contains(Singleton<PlayerHand>.Instance.CardsInHand, c => c.Info.name == "DeadTree" || c.Info.name == "Stump");
            }
            finally { RunState.Run.playerDeck.boonIds.Remove(gnome); }
        }

        [Fact]
        public void TheMosquitoBattleNeverOffersSurrender()
        {
            NextBattleSeed(0);
            var text = Loaded.Battle("battle Wetlands 10", "turn opponent");
            // Every queued turn of the Mosquito battle is empty, yet it still does not offer
            // surrender.
            Assert.Contains("encounter: GALROVIA_BATTLE_MOSQUITO (4-20); to come:  |  |  |  |  |  |  |  |  | ; offers surrender: no", text);
            // Another opponent with nothing left to play offers it.
            text = Loaded.Battle("battle Forest 3", "turn opponent", "turn opponent", "turn opponent");
            // After three opponent turns in Forest 3, the last reported encounter line offers
            // surrender.
            Assert.EndsWith("offers surrender: yes", text.Split('\n').Last(l => l.Contains("encounter:")).TrimEnd());
        }
    }
}
