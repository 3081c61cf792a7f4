/*
 * Tests the boons GalroVia adds to a run's deck: Oak, Bones Carnival, the grave boon, Gnome, and
 * the boss reward that offers them. Each test adds its boon to the shared run before starting a
 * battle. Dispose puts back the seed, challenges, run and Gnome's terrain pool so that later tests
 * are not affected.
 */
using System.Collections.Generic;
using System.Linq;
using DiskCardGame;
using GALROVIA.Boons;
using Xunit;

namespace GALROVIA.Tests.Parts
{
    public class BoonsTests : System.IDisposable
    {
        /// <summary>
        /// The run's seed before the test, restored in Dispose.
        /// </summary>
        private readonly int runSeed = SaveManager.SaveFile.GetCurrentRandomSeed();

        /// <summary>The run (and its boons), its challenges and seed, and Gnome's pool go back as they were.</summary>
        public void Dispose()
        {
            Loaded.SetRunSeed(runSeed);
            AscensionSaveData.Data.activeChallenges.Clear();
            SaveFile.IsAscension = false;
            RunState.Run = new RunState();
            // Empties Gnome's pool so a pool set by one test cannot decide another test's draw.
            GalroViaBoons.SetTerrainPool(new List<CardInfo>());
        }

        /// <summary>
        /// Names of the cards in hand, in order, for comparing whole hands at once.
        /// </summary>
        private static string[] Hand => Singleton<PlayerHand>.Instance.CardsInHand.Select(c => c.Info.name).ToArray();

        [Fact]
        public void OakPutsASquirrelIntoTheHandAtBattleStart()
        {
            RunState.Run.playerDeck.AddBoon(GalroViaBoons.Oak);
            Loaded.Battle("battle");
            Assert.Equal(new[] { "Squirrel" }, Hand);
        }

        [Fact]
        public void BonesCarnivalGivesFourBonesAtBattleStart()
        {
            RunState.Run.playerDeck.AddBoon(GalroViaBoons.BonesCarnival);
            Loaded.Battle("battle");
            Assert.Equal(4, Singleton<ResourcesManager>.Instance.PlayerBones);
        }

        [Fact]
        public void CenotaphLeavesAGraveWhereTheFirstFriendlyCardDiedInCombat()
        {
            RunState.Run.playerDeck.AddBoon(GalroViaBoons.Grave);
            // Both 1/1 Bees die in combat to the 3/3 Bullfrogs. Slot 0 dies first, so only that
            // slot gets a grave.
            Loaded.Battle("battle", "player 0 Bee 1/1", "player 1 Bee 1/1", "opponent 0 Bullfrog 3/3", "opponent 1 Bullfrog 3/3", "turn opponent");
            var slots = Singleton<BoardManager>.Instance.playerSlots;
            Assert.Equal("GALROVIA_GRAVE", slots[0].Card?.Info.name);
            Assert.Null(slots[1].Card);
        }

        [Fact]
        public void CenotaphLeavesNoGraveForASacrifice()
        {
            RunState.Run.playerDeck.AddBoon(GalroViaBoons.Grave);
            // The Bee in slot 0 dies as a sacrifice, not in combat, so its slot stays empty.
            Loaded.Battle("battle", "player 0 Bee 1/1", "hand Bullfrog", "play 0 1 0");
            Assert.Null(Singleton<BoardManager>.Instance.playerSlots[0].Card);
        }

        [Fact]
        public void GnomePutsATerrainCardOfThePoolIntoTheHand()
        {
            // With a single card in the pool, the draw can only give that card.
            GalroViaBoons.SetTerrainPool(new List<CardInfo> { CardLoader.GetCardByName("GALROVIA_GRAVE") });
            RunState.Run.playerDeck.AddBoon(GalroViaBoons.Gnome);
            Loaded.Battle("battle");
            Assert.Equal(new[] { "GALROVIA_GRAVE" }, Hand);
        }

        [Fact]
        public void BossRewardOffersThreeBoonsFourWithBoonBoxAndTheRunGainsThePick()
        {
            // Finds the one printout line with the offered boons. Entries in that line are
            // separated by " | ".
            string Offered(string output) => output.Split('\n').Single(l => l.StartsWith("  boss reward offered: "));
            Assert.Equal(3, Offered(Loaded.Battle("node bossreward")).Split('|').Length);
            // The prefix "  boss reward offered: " is 23 characters long, so Substring(23) leaves
            // only the boon names. The Boon Box challenge raises the offer from 3 to 4.
            var offered = Offered(Loaded.Battle("newrun Boon Box", "node bossreward")).Substring(23).Split(" | ");
            Assert.Equal(4, offered.Length);
            // The run ends up with exactly one boon, the first one offered.
            Assert.Equal(new[] { offered[0] }, RunState.Run.playerDeck.Boons.Select(b => b.displayedName));
        }
    }
}
