/*
 * Tests the Blood Recompense sigil, which creates a card for the side whose creature makes a kill.
 * On the player's side the card goes to the hand and is chosen in this order: the card named in
 * the killer's property, then the card the killer's name maps to, then Skeleton. On the opponent's
 * side the card is queued, or merged into a queued card of the same name when the queue is full.
 * The sigil advances the run's seed, so each test puts the seed back in Dispose.
 */
using System.Linq;
using System;
using DiskCardGame;
using Xunit;

namespace GALROVIA.Tests.Parts
{
    public class BloodRecompenseTests : IDisposable
    {
        // The run's seed as it was before the test, put back after it: the sigil advances it.
        private readonly int runSeed = SaveManager.SaveFile.GetCurrentRandomSeed();
        public void Dispose() => Loaded.SetRunSeed(runSeed);

        [Fact]
        public void KillsGiveThePropertysCardElseTheTablesElseSkeleton()
        {
            Assert.Contains("sigil Blood Recompense (power 3, learned): When [creature] kills another creature, a card is created.", Loaded.Output);
            // There are three killers, one per rule. Slot 0 names its card in a property. Slot 1
            // is a Bullfrog. Slot 2 is a Squirrel that also has Entangle. Each kills a 0/1 in the
            // lane across.
            Loaded.Battle("player 0 Squirrel 2/5 Blood Recompense {GALROVIA.BloodRecompenseInfo=GALROVIA_BROKEN_FLESH}", "player 1 Bullfrog 2/5 Blood Recompense",
                "player 2 Squirrel 2/5 Blood Recompense, Entangle", "opponent 0 Squirrel 0/1", "opponent 1 Squirrel 0/1", "opponent 2 Bullfrog 0/1", "turn player");
            var hand = Singleton<PlayerHand>.Instance.CardsInHand;
            // Hand order follows the slots: the property's card, then Tadpole for the Bullfrog,
            // then Skeleton because the Squirrel has no entry of its own.
            Assert.Equal(new[] { "GALROVIA_BROKEN_FLESH", "Tadpole", "Skeleton" }, hand.Select(c => c.Info.name));
            // The Skeleton takes the killer's other sigil, Entangle, but not Blood Recompense
            // itself.
            Assert.Equal(new[] { "Entangle" }, hand[2].Info.Abilities.Select(a => AbilitiesUtil.GetInfo(a).rulebookName));
            // Three kills leave the seed two past its starting value.
            Assert.Equal(runSeed + 2, SaveManager.SaveFile.GetCurrentRandomSeed());
        }

        [Fact]
        public void OpponentsKillQueuesTheCard()
        {
            Loaded.Battle("opponent 1 Squirrel 2/2 Blood Recompense", "player 1 Squirrel 0/1", "turn opponent");
            // The opponent's Squirrel in slot 1 kills the player's 0/1, and a single Skeleton is
            // queued in queue slot 0.
            var queued = Assert.Single(Singleton<TurnManager>.Instance.Opponent.Queue);
            Assert.Equal("Skeleton", queued.Info.name);
            Assert.Equal(0, queued.QueuedSlot.Index);
        }

        [Fact]
        public void OpponentsKillWithTheQueueFullMergesIntoAQueuedSameCard()
        {
            // All four opponent lanes and all four queue slots are filled, so the new card has no
            // free place to go.
            Loaded.Battle("opponent 1 Squirrel 2/2 Blood Recompense", "player 1 Squirrel 0/1", "opponent 0 Squirrel", "opponent 2 Squirrel", "opponent 3 Squirrel",
                "queue 0 Skeleton", "queue 1 Squirrel", "queue 2 Squirrel", "queue 3 Squirrel", "turn opponent");
            var queue = Singleton<TurnManager>.Instance.Opponent.Queue;
            // The queue keeps its four entries.
            Assert.Equal(4, queue.Count);
            // The queued Skeleton in queue slot 0 absorbs the new one and ends at 2/2.
            Assert.Equal(new[] { 2, 2 }, new[] { queue[0].Attack, queue[0].Health });
        }
    }
}
