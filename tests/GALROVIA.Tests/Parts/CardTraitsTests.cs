/*
 * Tests GalroVia card traits set by extended properties. Featherless refuses Flying, Jackal and
 * Carnival Master fuse with named cards, Weak Hatchling grows instead of evolving, Infinite makes
 * temporary gains permanent, and Puppet Master takes its puppets with it. The Rat Emperor merge
 * and the once-only trait line are also covered. Several tests replace or edit shared state (the
 * run, the learned abilities) and put it back afterwards.
 */
using System.IO;
using System.Linq;
using DiskCardGame;
using InscryptionAPI.Card;
using UnityEngine;
using Xunit;

namespace GALROVIA.Tests.Parts
{
    public class CardTraitsTests
    {
        /// <summary>
        /// The board singleton, shortened for the many slot lookups.
        /// </summary>
        private static BoardManager Board => Singleton<BoardManager>.Instance;
        /// <summary>
        /// Names of the cards in the run's deck, for checking fusions outside the battle.
        /// </summary>
        private static string[] Deck => RunState.Run.playerDeck.Cards.Select(c => c.name).ToArray();

        [Fact]
        public void FeatherlessGainsNoFlyingFromTemporaryOrDeckMods()
        {
            Loaded.Battle("player 0 Squirrel {GALROVIA_Featherless=true}");
            var card = Board.playerSlots[0].Card;
            // The same mod gives both Flying and +1 attack.
            card.AddTemporaryMod(new CardModificationInfo(Ability.Flying) { attackAdjustment = 1 });
            // The attack bonus applies but the Flying does not.
            Assert.Equal((false, 1), (card.HasAbility(Ability.Flying), card.Attack));
            var info = CardLoader.GetCardByName("Squirrel").SetExtendedProperty("GALROVIA_Featherless", "true");
            // The Flying refusal also holds for a mod added to a deck card outside battle.
            RunState.Run.playerDeck.ModifyCard(info, new CardModificationInfo(Ability.Flying));
            Assert.DoesNotContain(Ability.Flying, info.Abilities);
        }

        [Fact]
        public void FeatherlessRandomSigilRollOfFlyingIsRerolled()
        {
            var learned = ProgressionData.Data.learnedAbilities;
            // A copy of the learned abilities, because the test replaces that shared progression
            // list and must restore it in finally.
            var saved = learned.ToList();
            var entangle = AbilitiesUtil.AllData.First(a => a.rulebookName == "Entangle").ability;
            // Flying stands where the seeded roll lands, so a plain card rolls it.
            bool flyingFirst = SeededRandom.Range(0, 2, SaveManager.SaveFile.GetCurrentRandomSeed()) == 0;
            learned.Clear();
            // Only Flying and Entangle can be rolled, in whichever order puts Flying at the seeded
            // roll.
            learned.AddRange(flyingFirst ? new[] { Ability.Flying, entangle } : new[] { entangle, Ability.Flying });
            try
            {
                // Both cards get a random sigil from the same seed. The Featherless card has its
                // Flying roll rolled again and gets Entangle, while the plain card keeps Flying.
                Loaded.Battle("player 0 Squirrel RandomAbility {GALROVIA_Featherless=true}", "player 1 Squirrel RandomAbility");
                Assert.True(Board.playerSlots[0].Card.HasAbility(entangle));
                Assert.True(Board.playerSlots[1].Card.HasAbility(Ability.Flying));
            }
            finally
            {
                learned.Clear();
                learned.AddRange(saved);
            }
        }

        [Fact]
        public void JackalFusesWithTheAdjacentNamedCardOnBoardAndInTheDeck()
        {
            var run = RunState.Run;
            // A fresh run holds a deck of just a Squirrel and a Bullfrog, so the deck's contents
            // after the fusion are known.
            RunState.Run = new RunState();
            RunState.Run.playerDeck.AddCard(CardLoader.GetCardByName("Squirrel"));
            RunState.Run.playerDeck.AddCard(CardLoader.GetCardByName("Bullfrog"));
            Loaded.Battle("player 1 Bullfrog",
                "player 0 Squirrel {GALROVIA_Jackal=true, GALROVIA_TraitConditionCard=Bullfrog, GALROVIA_TraitTransformCard=GALROVIA_PUPPET}");
            Assert.Equal("GALROVIA_PUPPET", Board.playerSlots[0].Card.Info.name);
            // The Bullfrog in the adjacent slot is used up by the fusion.
            Assert.True(Board.playerSlots[1].Card == null);
            // In the deck too, the two fused cards become a single Puppet.
            Assert.Equal(new[] { "GALROVIA_PUPPET" }, Deck);
            RunState.Run = run;
        }

        [Fact]
        public void WeakHatchlingGrowsByOneInsteadOfEvolving()
        {
            // After two player turns the Evolve card has not changed into its evolution.
            Loaded.Battle("player 0 Squirrel Evolve {GALROVIA_WeakHatchling=true}", "turn player", "turn player");
            var card = Board.playerSlots[0].Card;
            // A Squirrel 0/1 has grown by one in each stat, to 1/2.
            Assert.Equal((1, 2), (card.Attack, card.Health));
            // The growth is a single temporary mod with this singletonId.
            Assert.Equal("GALROVIA_WeakHatchling_Growth", card.TemporaryMods.Single().singletonId);
        }

        [Fact]
        public void InfiniteKeepsTemporaryStatGainsPermanently()
        {
            Loaded.Battle("player 0 Squirrel 0/3 {GALROVIA_Infinite=true}", "player 1 Bullfrog Puppet Rage", "opponent 1 Bullfrog 1/3", "turn opponent");
            var card = Board.playerSlots[0].Card;
            // The attack of 1 gained during the opponent's turn remains.
            Assert.Equal(1, card.Attack);
            Assert.Equal(1, card.Info.Mods.Sum(m => m.attackAdjustment));
            // The gain sits in the card's permanent mods and no longer in its temporary ones.
            Assert.Equal(0, card.TemporaryMods.Sum(m => m.attackAdjustment));
        }

        [Fact]
        public void CarnivalMasterFusesOnlyWhenAllItsNeededCardsAreOnItsSide()
        {
            // The needed cards are listed comma-separated inside the property value, Bee and
            // Bullfrog.
            const string master = "player 0 Squirrel {GALROVIA_CarnivalMaster=true, GALROVIA_TraitNeedCards=Bee, Bullfrog, GALROVIA_TraitTransformCard=GALROVIA_PUPPET}";
            Loaded.Battle("player 2 Bee", "player 3 Bullfrog", master);
            // With both needed cards on the player's side, the master becomes the Puppet in slot 0
            // and the Bee and Bullfrog leave the board.
            Assert.Equal(new string[] { "GALROVIA_PUPPET", null, null, null }, Board.playerSlots.Select(s => s.Card == null ? null : s.Card.Info.name));
            // This time the Bullfrog is on the opponent's side.
            Loaded.Battle("player 2 Bee", "opponent 3 Bullfrog", master);
            // Without all its needed cards on its own side, the master stays a Squirrel.
            Assert.Equal("Squirrel", Board.playerSlots[0].Card.Info.name);
        }

        [Fact]
        public void PuppetMasterPuppetsDieWithIt()
        {
            Loaded.Battle("player 2 Squirrel Puppeteer {GALROVIA_PuppetMaster=true}", "opponent 2 Bullfrog 2/2", "turn opponent");
            // The opponent's Bullfrog kills the master, and every player slot ends empty, puppets
            // included.
            Assert.All(Board.playerSlots, s => Assert.True(s.Card == null));
        }

        [Fact]
        public void FieldMouseRatKingAndPackRatBecomeTheRatEmperorOnBoardAndInTheDeck()
        {
            var run = RunState.Run;
            RunState.Run = new RunState();
            // The three rats sit in slots 0, 1 and 3 of a fresh run.
            Loaded.Battle("player 0 FieldMouse", "player 1 RatKing", "player 3 PackRat");
            // They merge into one Rat Emperor in slot 3, the PackRat's slot, and slots 0 and 1 are
            // left empty.
            Assert.Equal(new string[] { null, null, null, "GALROVIA_RAT_EMPEROR" }, Board.playerSlots.Select(s => s.Card == null ? null : s.Card.Info.name));
            Assert.Equal(new[] { "GALROVIA_RAT_EMPEROR" }, Deck);
            RunState.Run = run;
        }

        [Fact]
        public void TraitLineIsShownOnceAndSavedInTheSaveFile()
        {
            // Clears the record of lines already seen, so the trait line counts as new.
            Loaded.NoLineSeen();
            const string jackal = "player 0 Squirrel {GALROVIA_Jackal=true, GALROVIA_TraitConditionCard=Bullfrog, GALROVIA_TraitTransformCard=Bee, "
                + "GALROVIA_TraitDialogueID=TEST_JACKAL_LINE, GALROVIA_TraitDialogue=They become one.}";
            Assert.Contains("dialogue: They become one.", Loaded.Battle("player 1 Bullfrog", jackal));
            // A second battle does not repeat the line. Its "save" step writes the seen line to
            // the mod's save file.
            Assert.DoesNotContain("dialogue: They become one.", Loaded.Battle("player 1 Bullfrog", jackal, "save"));
            // The save file keeps the line's ID.
            Assert.Contains("TEST_JACKAL_LINE", File.ReadAllText(Path.Combine(Application.persistentDataPath, "GALROVIA_Save.json")));
        }
    }
}
