/*
 * Tests many small sigils, one battle script each: set up a board, play turns or activations, then
 * read stats, the hand, bones, teeth or damage. Player and Opponent read the card in a slot of the
 * current board and return null for an empty slot, which several tests assert. Tests that change
 * run currency or consumables save the old value first and restore it afterwards.
 */
using System;
using DiskCardGame;
using InscryptionAPI.Card;
using Xunit;

namespace GALROVIA.Tests.Parts
{
    public class EnrageTests : IDisposable
    {
        // Arbiter, Malformed Spikes and Ants Fall advance the run's seed; it is put back after each test.
        private readonly int runSeed = SaveManager.SaveFile.GetCurrentRandomSeed();
        /// <summary>
        /// xUnit builds a new instance for each test, so runSeed holds the seed taken just before
        /// that test.
        /// </summary>
        public void Dispose() => Loaded.SetRunSeed(runSeed);

        private static PlayableCard Player(int slot) => Singleton<BoardManager>.Instance.playerSlots[slot].Card;
        private static PlayableCard Opponent(int slot) => Singleton<BoardManager>.Instance.opponentSlots[slot].Card;

        [Fact]
        public void EnrageGivesTheCardItHitOnePower()
        {
            Assert.Contains("sigil Enrage (power -2): When [creature] deals damage, the target gains 1 Power.", Loaded.Output);
            Loaded.Battle("player 0 Bullfrog 1/3 Enrage", "opponent 0 Bee 1/5", "turn player");
            // The Bee starts at 1 power, and one hit from Enrage raises it to 2.
            Assert.Equal(2, Opponent(0).Attack);
        }

        [Fact]
        public void TwistedGrowthGrowsMoreAfterAKill()
        {
            Loaded.Battle("player 3 Bullfrog 1/3 Twisted Growth", "player 2 Bullfrog 1/3 Twisted Growth", "opponent 3 Bee 1/1", "turn player");
            // Slot 3 kills the 1/1 Bee and goes from 1/3 to 2/5, while slot 2, with nothing
            // opposite, ends at 1/4, so a kill adds one more attack and one more health on top.
            Assert.Equal((2, 5), (Player(3).Attack, Player(3).Health));
            Assert.Equal((1, 4), (Player(2).Attack, Player(2).Health));
        }

        [Fact]
        public void DecayHurtsItsCardAtItsUpkeep()
        {
            Loaded.Battle("opponent 2 Bee 0/3 Decay", "turn opponent");
            // One upkeep takes the Bee from 3 health to 2.
            Assert.Equal(2, Opponent(2).Health);
        }

        [Fact]
        public void HoverTogglesFlying()
        {
            string output = Loaded.Battle("player 2 Bullfrog 0/3 Hover", "activate 2", "activate 2");
            Assert.Contains("Bullfrog 0/3 [Hover, Flying]", output);
            // Two activations turn Flying on and then off again, while a third leaves it on, so
            // each activation flips it.
            Assert.False(Player(2).HasAbility(Ability.Flying));
            Loaded.Battle("player 2 Bullfrog 0/3 Hover", "activate 2", "activate 2", "activate 2");
            Assert.True(Player(2).HasAbility(Ability.Flying));
        }

        [Fact]
        public void OsteophagiaTurnsABoneIntoHealthAndNeedsOne()
        {
            // The first activation has no bone to spend. The Bee then kills the 0/1 Bullfrog in
            // slot 1, and the second activation spends the bone from that death to raise health
            // from 3 to 4.
            Loaded.Battle("player 0 Bullfrog 0/3 Osteophagia", "activate 0", "player 1 Bullfrog 0/1", "opponent 1 Bee 1/1", "turn opponent", "activate 0");
            Assert.Equal(4, Player(0).Health);
            Assert.Equal(0, Singleton<ResourcesManager>.Instance.PlayerBones);
        }

        [Fact]
        public void DoubleDrawDrawsOneMoreAfterTheOpeningHand()
        {
            Loaded.Battle("deck Squirrel 0/1 Double Draw", "deck Bee", "deck Bullfrog", "deck Bee", "deck Bee", "battle");
            // The opening hand plus the one extra card from Double Draw must come to 4.
            Assert.Equal(4, Singleton<PlayerHand>.Instance.CardsInHand.Count);
        }

        [Fact]
        public void BrittleCopyPutsABrittleCopyAtReducedCostsInTheHand()
        {
            // A throwaway card costing 2 blood and 4 bones is created, and the finally block
            // removes it so later tests never find it in CardLoader.AllData.
            var card = CardManager.New("GALROVIA", "TEST_COSTLY", "Costly", 2, 3);
            (card.cost, card.bonesCost) = (2, 4);
            try
            {
                string output = Loaded.Battle("player 1 TEST_COSTLY Brittle Copy", "opponent 1 Bee 1/1", "turn player");
                // The copy in hand costs 1 blood and 1 bones instead of 2 and 4, and carries
                // Brittle as well as Brittle Copy.
                Assert.Contains("hand:     TEST_COSTLY 2/3 [Brittle Copy, Brittle] (cost 1 blood, 1 bones)", output);
            }
            finally { CardLoader.AllData.Remove(card); }
        }

        [Fact]
        public void MoltingArmorsAfterItsSecondTurnEnd()
        {
            // The shield is checked only after the second player turn has ended.
            Loaded.Battle("player 0 Bullfrog 1/3 Molting", "turn player", "turn opponent", "turn player");
            Assert.True(Player(0).HasAbility(Ability.DeathShield));
        }

        [Fact]
        public void PackThiefGrowsWhenAnItemIsUsed()
        {
            // The consumables list is copied because using the item changes it, and the copy is
            // restored at the end.
            var items = new System.Collections.Generic.List<string>(RunState.Run.consumables);
            Loaded.Battle("player 2 Bullfrog 1/3 Pack Thief", "item SquirrelBottle");
            // One item use raises the 1/3 Pack Thief to 2/4.
            Assert.Equal((2, 4), (Player(2).Attack, Player(2).Health));
            RunState.Run.consumables = items;
        }

        [Fact]
        public void MiserPaysFourTeethForAShield()
        {
            int teeth = RunState.Run.currency;
            // Five teeth pay four for the shield, leaving 1.
            RunState.Run.currency = 5;
            Loaded.Battle("player 0 Bullfrog 1/3 Miser", "activate 0");
            Assert.True(Player(0).HasAbility(Ability.DeathShield));
            Assert.Equal(1, RunState.Run.currency);
            RunState.Run.currency = teeth;
        }
            [Fact]
        public void FatalBargainSkipsTheDrawAndCardStealDrawsOnAKill()
        {
            Loaded.Battle("deck Bee", "deck Bullfrog", "player 0 Bullfrog 1/3 Fatal Bargain", "player 1 Bullfrog 2/3 Card Steal",
                "opponent 1 Bee 1/1", "turn player");
            // The hand must hold exactly one Bee: Card Steal's kill of the 1/1 Bee draws one card,
            // and with Fatal Bargain in play no other draw takes place.
            Assert.Equal(new[] { "Bee" }, Singleton<PlayerHand>.Instance.CardsInHand.ConvertAll(c => c.Info.name));
        }

        [Fact]
        public void WaterMusicWeakensAnEnemyThatResurfaces()
        {
            Loaded.Battle("player 2 Bullfrog 0/3 Water Music", "opponent 2 Bee 2/3 Submerge", "turn opponent", "turn opponent");
            // After two opponent turns the Submerge Bee must be at 1, one below its printed 2.
            Assert.Equal(1, Opponent(2).Attack);
        }

        [Fact]
        public void LightningSlidesAndForcedMarchGainsFromTheMove()
        {
            Loaded.Battle("player 0 Bullfrog 1/3 Forced March", "player 1 Bullfrog 0/2 Lightning", "turn player");
            // The Lightning card starts in slot 1 and must end in slot 3.
            Assert.NotNull(Player(3));
            Assert.Equal(3, Player(0).Attack); // one for each of the two steps
        }

        [Fact]
        public void ArbiterStrikesMoreAfterAMiss()
        {
            Loaded.Battle("player 0 Bullfrog 0/3 Arbiter", "opponent 3 Bee 0/9", "turn player", "turn player");
            // Slot 0 has nothing opposite, yet over two player turns the Bee in slot 3 loses 3 of
            // its 9 health.
            Assert.Equal(6, Opponent(3).Health);
        }

        [Fact]
        public void WondrousBrushGrowsByItsVictimsSigils()
        {
            Loaded.Battle("player 3 Bullfrog 1/3 Wondrous Brush", "opponent 3 Bee 1/1 Fragile, Decay", "turn player");
            // Against a victim with two sigils, 1/3 becomes 3/5, so each sigil adds 1 attack and 1
            // health.
            Assert.Equal((3, 5), (Player(3).Attack, Player(3).Health));
        }

        [Fact]
        public void FragileDiesOnAnyDamage()
        {
            Loaded.Battle("player 0 Bullfrog 1/1", "opponent 0 Bee 0/5 Fragile", "turn player");
            // A 1-power hit against 5 health still removes the Fragile Bee.
            Assert.Null(Opponent(0));
        }

        [Fact]
        public void DeathBurstHurtsItsNeighbours()
        {
            Loaded.Battle("player 1 Bullfrog 0/5", "player 2 Bullfrog 0/1 Death Burst", "opponent 2 Bee 1/1", "turn opponent");
            // The Death Burst card dies to the Bee, and its neighbour in slot 1 drops from 5
            // health to 2.
            Assert.Equal(2, Player(1).Health);
        }

        [Fact]
        public void EnrageArmorGainsTwoWhenItsShieldBreaks()
        {
            int teeth = RunState.Run.currency;
            RunState.Run.currency = 4;
            Loaded.Battle("player 0 Bullfrog 0/3 Enrage Armor, Miser", "activate 0", "opponent 0 Bee 1/1", "turn opponent");
            // Four teeth buy one shield through Miser. When the Bee breaks it, attack goes from 0
            // to 2 and health stays at 3.
            Assert.Equal((2, 3), (Player(0).Attack, Player(0).Health));
            RunState.Run.currency = teeth;
        }
            [Fact]
        public void StressResponseReturnsToTheHandWhenAnAllyDies()
        {
            Loaded.Battle("player 1 Bullfrog 0/5 Stress Response", "player 0 Bullfrog 0/1", "opponent 0 Bee 1/1", "turn opponent");
            // After the 0/1 Bullfrog in slot 0 is killed, the Stress Response card leaves slot 1
            // and a Bullfrog is back in the hand.
            Assert.Null(Player(1));
            Assert.Contains(Singleton<PlayerHand>.Instance.CardsInHand, c => c.Info.name == "Bullfrog");
        }

        [Fact]
        public void EndlessBreedingAddsAWeakerCopyAtItsUpkeep()
        {
            Loaded.Battle("player 0 Bullfrog 1/3 Endless Breeding", "turn player");
            var copy = Assert.Single(Singleton<PlayerHand>.Instance.CardsInHand);
            // The hand holds only the copy, and it is 0/1 although the original is 1/3.
            Assert.Equal((0, 1), (copy.Attack, copy.Health));
        }

        [Fact]
        public void UndyingRestSurvivesItsSacrificeForTwoBones()
        {
            Loaded.Battle("player 2 Bullfrog 1/1 Undying Rest", "hand Bee 2/2", "play 0 3 2");
            // The card in slot 2 is named as a sacrifice, yet it is still on the board and 2 bones
            // have been gained.
            Assert.NotNull(Player(2));
            Assert.Equal(2, Singleton<ResourcesManager>.Instance.PlayerBones);
        }

        [Fact]
        public void BloodDependencyDiesWithoutAKillAndVanishingActMovesAfterOne()
        {
            Loaded.Battle("player 0 Bullfrog 1/3 Blood Dependency", "player 1 Bullfrog 1/3 Vanishing Act", "opponent 1 Bee 0/1", "turn player");
            // Slot 0 strikes an empty slot and dies for want of a kill, while slot 1 kills the 0/1
            // Bee and ends up in slot 2.
            Assert.Null(Player(0));
            Assert.NotNull(Player(2));
        }

        [Fact]
        public void CentralStrikeAlsoStrikesTheCentre()
        {
            Loaded.Battle("player 3 Bullfrog 1/3 Central Strike", "opponent 2 Bee 0/3", "turn player");
            // From slot 3, the Bee in slot 2 still takes 1 damage, going from 3 health to 2.
            Assert.Equal(2, Opponent(2).Health);
            Loaded.Battle("player 1 Bullfrog 1/3 Central Strike", "opponent 1 Bee 0/3", "turn player");
            // With the Bee directly opposite in slot 1, it loses only 1 health in total.
            Assert.Equal(2, Opponent(1).Health);
        }

        [Fact]
        public void BloomguardTakesOneOffAnAllysDamage()
        {
            Loaded.Battle("player 2 Bullfrog 0/3 Bloomguard", "player 3 Bullfrog 0/3", "opponent 3 Bee 1/3", "turn opponent");
            // The Bee's 1-power hit on the ally in slot 3 is reduced to nothing, so it keeps all 3
            // health.
            Assert.Equal(3, Player(3).Health);
        }

        [Fact]
        public void ParasitePutsAWormInTheHandWhenHurt()
        {
            Loaded.Battle("player 2 Bullfrog 1/3 Parasite", "opponent 2 Bee 1/3", "turn opponent");
            // The hand holds exactly one card, and it is the worm.
            Assert.Equal("GALROVIA_WORM", Assert.Single(Singleton<PlayerHand>.Instance.CardsInHand).Info.name);
        }

        [Fact]
        public void OpportunistMovesToTheSideTheScalesTipTowards()
        {
            Loaded.Battle("player 2 Bullfrog 0/3 Opportunist", "opponent 0 Bee 2/1", "turn opponent");
            // The Bee hits an empty slot for 2. Afterwards player slot 2 is empty and slot 2
            // across holds an opponent card.
            Assert.Null(Player(2));
            Assert.True(Opponent(2).OpponentCard);
        }

        [Fact]
        public void OpportunistFindsNoFreeSlotOnAnEarlierBattlesBoard()
        {
            Loaded.Battle("battle", "player 1 GALROVIA_OWL 0/9 Opportunist", "opponent 0 Wolf", "opponent 1 Wolf", "opponent 2 Wolf", "opponent 3 Wolf", "turn opponent");
            // With a Wolf in every opponent slot there is nowhere for the owl to go, so it stays
            // in slot 1.
            Assert.Equal("GALROVIA_OWL", Player(1).Info.name);
        }

        [Fact]
        public void DeathbornSurvivesAFatalHitAndTheHitCountsOnce()
        {
            Loaded.Battle("player 0 Bullfrog 3/3 Enrage", "opponent 0 Bee 1/1 Deathborn", "turn player");
            // The 3-power hit would kill the 1/1 Bee, but it survives at 1 health and takes
            // Enrage's power only once, going from 1 to 2.
            Assert.Equal((2, 1), (Opponent(0).Attack, Opponent(0).Health));
        }

        [Fact]
        public void MalformedSpikesHitsBackTwice()
        {
            Loaded.Battle("player 3 Bullfrog 1/3 Malformed Spikes", "opponent 3 Bee 1/9", "opponent 2 Bee 0/9", "turn opponent");
            // The two Bees start with 18 health between them, so 16 left means two strike-backs of
            // 1 each.
            Assert.Equal(16, Opponent(2).Health + Opponent(3).Health);
        }

        [Fact]
        public void FoulStenchWeakensTheFirstEnemy()
        {
            Loaded.Battle("opponent 0 Bee 3/9", "player 2 Bullfrog 0/3 Foul Stench");
            // Placing Foul Stench after the Bee lowers the Bee in slot 0 from 3 power to 2.
            Assert.Equal(2, Opponent(0).Attack);
        }

        [Fact]
        public void ForceEntryTakesThePlaceOfTheFriendThatKilled()
        {
            Loaded.SetRunSeed(1); // a random pick among the friends would take the Squirrel
            Loaded.Battle("hand Bullfrog 1/1 Force Entry", "player 0 Squirrel 0/2", "player 3 Bullfrog 1/1", "opponent 3 Bee 0/1", "turn player");
            // Force Entry leaves the hand. The card that killed the Bee in slot 3 makes way, a
            // card with 3 attack stands there, and the Squirrel in slot 0 is untouched.
            Assert.Empty(Singleton<PlayerHand>.Instance.CardsInHand);
            Assert.Equal(3, Player(3).Attack);
            Assert.Equal("Squirrel", Player(0).Info.name);
        }

        [Fact]
        public void ImitatorCopiesTheLastAttackerAndSageCountsSigils()
        {
            Loaded.Battle("player 0 Bullfrog 0/5 Imitator", "player 2 Bullfrog 0/5 Sage, Decay", "opponent 1 Bee 3/9 Fragile", "turn opponent");
            // Imitator copies the 3 power of the Bee that attacked last, and the Sage card, which
            // carries two sigils, ends at 2.
            Assert.Equal(3, Player(0).Attack);
            Assert.Equal(2, Player(2).Attack);
        }

        [Fact]
        public void BaitPullsAnEnemyIntoTheEmptySlot()
        {
            Loaded.Battle("player 3 Bullfrog 1/3 Bait", "opponent 1 Bee 3/9", "turn player");
            // The Bee starts in slot 1 but takes the 1-power hit in slot 3, opposite Bait.
            Assert.Equal(8, Opponent(3).Health);
        }
            [Fact]
        public void AmbushHoldsBackThenStrikesTwiceAtANewcomer()
        {
            Loaded.Battle("player 0 Bullfrog 1/3 Ambush", "turn player", "opponent 0 Bee 0/5");
            // No damage reaches the scales on the empty turn, and the Bee that arrives afterwards
            // drops from 5 to 3, two hits of 1.
            Assert.Equal(0, Singleton<LifeManager>.Instance.OpponentDamage);
            Assert.Equal(3, Opponent(0).Health);
        }

        [Fact]
        public void InstinctiveContainmentPreventsItsAttacksThenStrikesThemAsItDies()
        {
            Loaded.Battle("player 1 Bullfrog 1/3 Instinctive Containment", "opponent 1 Bee 3/9", "turn player", "turn player");
            // Two player turns leave the 3/9 Bee untouched.
            Assert.Equal(9, Opponent(1).Health);
            UnityEngine.Engine.Run(Singleton<TurnManager>.Instance.PlayTurn(false));
            Assert.Null(Player(1));
            // In the opponent's turn the containing card dies and the Bee drops from 9 to 7.
            Assert.Equal(7, Opponent(1).Health);
        }

        [Fact]
        public void AntsFallPlacesAnAnt()
        {
            Loaded.Battle("player 2 Bullfrog 1/3 Ants Fall", "turn player");
            // After one turn there is exactly one Ant on the player side.
            Assert.Single(Singleton<BoardManager>.Instance.playerSlots, s => s.Card != null && s.Card.Info.name == "Ant");
        }

        [Fact]
        public void OpportunistStrikeStrikesAnEmptySlotTwice()
        {
            Loaded.Battle("player 3 Bullfrog 1/3 Opportunist Strike", "turn player");
            // The 1-power card facing an empty slot deals 2 to the scales.
            Assert.Equal(2, Singleton<LifeManager>.Instance.OpponentDamage);
        }

        [Fact]
        public void ArmorStrikeStrikesOnceMorePerShield()
        {
            int teeth = RunState.Run.currency;
            RunState.Run.currency = 4;
            Loaded.Battle("player 0 Bullfrog 1/3 Armor Strike, Miser", "activate 0", "turn player");
            // One shield bought with Miser gives one extra strike, so 1 power deals 2.
            Assert.Equal(2, Singleton<LifeManager>.Instance.OpponentDamage);
            RunState.Run.currency = teeth;
        }
    }
}
