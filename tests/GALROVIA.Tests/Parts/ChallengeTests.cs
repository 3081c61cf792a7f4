/*
 * Tests GalroVia's challenges and slot modifications. These cover how they are registered and
 * which are incompatible, their effects on a new deck, the boss battle, the campfire and trading,
 * and the Submerge and Netherworld slots on the board. Each "newrun" step starts an ascension run
 * with the named challenges. Dispose clears the challenges and the run so later tests play outside
 * a challenge run.
 */
using System.IO;
using System.Linq;
using System.Reflection;
using DiskCardGame;
using GALROVIA.Incorporal;
using InscryptionAPI.Slots;
using UnityEngine;
using Xunit;

namespace GALROVIA.Tests.Parts
{
    public class ChallengeTests : System.IDisposable
    {
        /// <summary>The run and its challenges outlast a test; other tests play outside a challenge run, on a fresh run.</summary>
        public void Dispose()
        {
            AscensionSaveData.Data.activeChallenges.Clear();
            SaveFile.IsAscension = false;
            RunState.Run = new RunState();
        }

        /// <summary>
        /// English display names of the run's deck cards.
        /// </summary>
        private static string[] Deck => RunState.Run.playerDeck.Cards.Select(c => c.DisplayedNameEnglish).ToArray();

        [Fact]
        public void StartRegistersTheChallengesAndTheirIncompatibilities()
        {
            foreach (var title in new[] { "No Growth", "No Woodcarver", "Never Starvation", "Hallucination Forest", "Startled Forest", "Money Shortage", "Boon Box" })
                Assert.Contains("  challenge " + title + " (", Loaded.Output);
            // The registration printout gives each challenge's points in brackets, its
            // description, and the challenges it cannot be combined with.
            Assert.Contains("challenge Elephant Bosses (50): On the second turn, the Boss will fill the board with Elephants. Not with: Grizzly Bosses", Loaded.Output);
            Assert.Contains("the Random sigil. Not with: Bad Things", Loaded.Output);
            Assert.Contains("the first visit to the fire. Not with: No Survivors", Loaded.Output);
            Assert.Contains("  slot modification Submerge Slot", Loaded.Output);
        }

        [Fact]
        public void BadThingsIsIncompatibleWithBothItsPairs()
        {
            // Bad Things' description names both challenges it is incompatible with.
            Assert.Contains("Broken Pelt. Incompatible with: Dizzy Starters, Waterborne Squirrels", Loaded.Battle("newrun Bad Things"));
        }

        [Fact]
        public void StarterChallengesChangeTheNewDeckAndSayTheirIntroLinesOnce()
        {
            Loaded.NoLineSeen();
            var output = Loaded.Battle("newrun Dizzy Starters, Broken Start, Bad Things");
            // The deck holds two Broken Pelts.
            Assert.Equal(2, Deck.Count(n => n == "Broken Pelt"));
            // Every card in the new deck carries the Random sigil.
            Assert.All(RunState.Run.playerDeck.Cards, c => Assert.Contains("Random", c.Abilities.Select(a => AbilitiesUtil.GetInfo(a)?.rulebookName)));
            Assert.Contains("dialogue: Your creature has left you.I kept this for you.", output);
            Assert.Contains("dialogue: Sorry,I don't have anything better.Good luck.", output);
            Assert.Contains("dialogue: They have all lost their sense of direction.", output);
            // The save file records the run's Bad Things challenge.
            Assert.Contains("Bad Things", File.ReadAllText(Path.Combine(Application.persistentDataPath, "GALROVIA_Save.json")));
            // A second new run with the same challenges speaks none of their intro lines.
            Assert.DoesNotContain("dialogue:", Loaded.Battle("newrun Dizzy Starters, Broken Start, Bad Things"));
        }

        [Fact]
        public void BossBattleHasDoubleStrikeTotemGrizzlyPhaseAndASubmergeSlot()
        {
            var output = Loaded.Battle("newrun Double Trial, Elephant Bosses, Water Forest", "battle boss");
            Assert.Contains("boss: totem bottom DoubleStrike; grizzly phase yes", output);
            // Water Forest modifies exactly one of the player's slots.
            Assert.Single(Singleton<BoardManager>.Instance.playerSlots, s => s.GetSlotModification() != SlotModificationManager.ModificationType.NoModification);
            Assert.Contains("challenge shown: Water Forest", output);
        }

        [Fact]
        public void WaterForestsSubmergeSlotKeepsItsCardUnderWhileItStaysThere()
        {
            // There are four Bee 1/3s facing four Bullfrog 1/5s, so every player lane takes a hit
            // on the opponent's turn.
            var cards = Enumerable.Range(0, 4).SelectMany(i => new[] { $"player {i} Bee 1/3", $"opponent {i} Bullfrog 1/5" });
            Loaded.Battle(new[] { "newrun Water Forest", "battle" }.Concat(cards).Concat(new[] { "turn player", "turn opponent" }).ToArray());
            var board = Singleton<BoardManager>.Instance;
            var slot = board.playerSlots.Single(s => s.GetSlotModification() != SlotModificationManager.ModificationType.NoModification);
            // The Bee on the modified slot stayed under and kept 3 health, while every other Bee
            // dropped to 2.
            Assert.All(board.playerSlots, s => Assert.Equal(s == slot ? 3 : 2, s.Card.Health));
            var bee = slot.Card;
            var other = board.playerSlots.First(s => s != slot);
            // Empties another slot so the submerged Bee can move there.
            Engine.Run(other.Card.Die(false));
            Engine.Run(board.AssignCardToSlot(bee, other));
            Engine.NextFrame();
            // One frame after leaving the slot, the Bee has lost Submerge.
            Assert.False(bee.HasAbility(Ability.Submerge));
        }

        [Fact]
        public void NetherworldSlotsIncorporealCardIsNotHitAndHitsNoEnemyUntilItLeaves()
        {
            var output = Loaded.Battle("slot 0 Netherworld Slot", "player 0 Bee 1/3 Strafe", "opponent 0 Bullfrog 2/5", "opponent 1 Bullfrog 2/5",
                "turn opponent", "turn player", "turn opponent", "turn player");
            // The Bee sits on the Netherworld slot, shown as its own entry before the cards in
            // slots 1 to 3.
            Assert.Contains("player:   - (Netherworld Slot) | Bee 1/3 [Strafe] | - | -", output);
            var board = Singleton<BoardManager>.Instance;
            // Opponent slot 0 kept its full 5 health. After leaving, the Bee landed in slot 2 with
            // 1 health (one 2-damage hit) and hit the Bullfrog in slot 1 once (5 → 4).
            Assert.Equal((5, 1, 4), (board.opponentSlots[0].Card.Health, board.playerSlots[2].Card.Health, board.opponentSlots[1].Card.Health));
        }

        [Fact]
        public void TheBoardsTriggersReachTheSlotsModifications()
        {
            Loaded.Battle("slot 1 Netherworld Slot", "player 2 Bee 1/3");
            var board = Singleton<BoardManager>.Instance;
            var bee = board.playerSlots[2].Card;
            // Moves the Bee into the modified slot by hand rather than through the board.
            board.playerSlots[2].Card = null;
            board.playerSlots[1].Card = bee;
            bee.Slot = board.playerSlots[1];
            // No frame passes, so the slot's own Update does not find the card: the trigger does.
            Engine.Run(Singleton<GlobalTriggerHandler>.Instance.TriggerCardsOnBoard(Trigger.OtherCardAssignedToSlot, false, bee));
            // The trigger attaches the incorporeal state to the Bee.
            Assert.NotNull(bee.GetComponent<IncorporalState>());
        }

        [Fact]
        public void BrokenBagOffersNoForbiddenItemAndHidesTheKnife()
        {
            var output = Loaded.Battle("newrun Broken Bag", "node items", "node trapper");
            // Only Squirrel Bottles are offered, so none of the forbidden items appear.
            Assert.Contains("items offered: SquirrelBottle | SquirrelBottle | SquirrelBottle", output);
            Assert.Contains("knife hidden", output);
            RunState.Run.currency = 20;
            // Invokes the knife purchase handler through reflection, since it is private.
            typeof(BuyPeltsSequencer).GetMethod("OnPurchaseKnifePressed", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(Singleton<BuyPeltsSequencer>.Instance, null);
            // Currency stays at 20, so the knife was not bought.
            Assert.Equal(20, RunState.Run.currency);
        }

        [Fact]
        public void FireOfFamineLetsTheSurvivorsEatTheCardAtTheFirstVisit()
        {
            // The run's seed gives the roll: 0.73 at seed 0, over the 0.5 that keeps the card.
            Loaded.SetRunSeed(0);
            var output = Loaded.Battle("newrun Fire of Famine", "node campfire");
            // The first campfire visit removed the Bullfrog from the deck.
            Assert.DoesNotContain("Bullfrog", Deck);
            // The eaten-card line was spoken, and the stat boost line never appeared.
            Assert.Contains("dialogue: (StatBoostCardEaten)", output);
            Assert.DoesNotContain("StatBoostBuff", output);
        }

        [Fact]
        public void NoSurvivorsLeavesTheCampfireEmpty()
        {
            var output = Loaded.Battle("newrun No Survivors", "node campfire");
            // The campfire is empty, so no buff is given.
            Assert.Contains("dialogue: Strange... there doesn't seem to be anyone here.", output);
            // The first deck card's attack stays 1.
            Assert.Equal(1, RunState.Run.playerDeck.Cards[0].Attack);
        }

        [Fact]
        public void OverkillPunishmentHitsTheFirstCardInHand()
        {
            // The Bullfrog's 4 attack kills the Bee 0/1 with 3 damage left over, which hits the
            // Squirrel in hand.
            Loaded.Battle("newrun Overkill Punishment", "battle", "hand Squirrel", "player 1 Bee 0/1", "opponent 1 Bullfrog 4/2", "turn opponent");
            // The Squirrel in hand died.
            Assert.Empty(Singleton<PlayerHand>.Instance.CardsInHand);
            // Both deaths leave a bone: the Bee's and the Squirrel's.
            Assert.Equal(2, Singleton<ResourcesManager>.Instance.PlayerBones);
        }

        [Fact]
        public void OverkillFromARedirectStrikeBearerStillGoesToTheScales()
        {
            Loaded.Battle("newrun Overkill Punishment", "battle", "hand Squirrel", "player 1 Bee 0/1", "opponent 1 Bullfrog 4/2 Redirect Strike", "turn opponent");
            // With Redirect Strike on the attacker, the Squirrel stays in hand.
            Assert.Single(Singleton<PlayerHand>.Instance.CardsInHand);
            // The overkill goes to the scales instead: 4 attack − 1 health = 3 damage.
            Assert.Equal(3, Singleton<LifeManager>.Instance.PlayerDamage);
        }

        [Fact]
        public void ACardOnANetherworldSlotShowsTheGhostLookUntilItLeaves()
        {
            Loaded.Battle("player 0 Bee 1/1");
            var slot = Singleton<BoardManager>.Instance.playerSlots[0];
            var card = slot.Card;
            // The stats layer's own material, to check it comes back once the card leaves the
            // slot.
            var original = card.StatsLayer.Material;
            var netherworld = SlotModificationManager.AllSlotModifications.First(m => m.Name == "Netherworld Slot").ModificationType;
            Engine.Run(slot.SetSlotModification(netherworld));
            // On the Netherworld slot the card shows the ghost material.
            Assert.Equal("ghostcard_material", card.StatsLayer.Material.name);
            var art = new Texture2D(1, 1);
            card.StatsLayer.AssignCopiedRenderTexture(art, false);
            // New card art lands on the ghost material while the card is there.
            Assert.Same(art, card.StatsLayer.Material.GetTexture("_MainTex"));
            slot.Card = null;
            // One frame after the card leaves the slot, the original material is back.
            Engine.NextFrame();
            Assert.Same(original, card.StatsLayer.Material);
            // The art given during the ghost look is also on the original material, so it is not
            // lost.
            Assert.Same(art, original.GetTexture("_MainTex"));
        }
    }
}
