/*
 * Tests the Cache sigil. Each kill its bearer makes gives the run a randomly drawn item. When the
 * item slots are full, a consumable Squirrel card goes to the hand instead. Because the run's
 * items appear in printouts, the constructor and Dispose both start a new run.
 */
using System;
using DiskCardGame;
using Xunit;

namespace GALROVIA.Tests.Parts
{
    public class CacheTests : IDisposable
    {
        /// <summary>Each test starts a new run and leaves a new one behind, so no items reach other tests' printouts.</summary>
        public CacheTests() => RunState.Run = new RunState();
        public void Dispose() => RunState.Run = new RunState();

        [Fact]
        public void EachKillGivesTheRunARandomItemDrawnAnew()
        {
            Assert.Contains("plugin GALROVIA Cache 1.0.0 (GALROVIA.Cache)", Loaded.Output);
            // There are two Cache bearers, each killing the 1/1 across from it in the same player
            // turn.
            var printed = Loaded.Battle("player 0 Bullfrog 3/3 Cache", "opponent 0 Bullfrog 1/1", "player 1 Bullfrog 3/3 Cache", "opponent 1 Bullfrog 1/1", "turn player");
            Assert.Equal(2, RunState.Run.consumables.Count);
            // Two kills give two items. The items differ, which shows each kill draws its item on
            // its own.
            Assert.NotEqual(RunState.Run.consumables[0], RunState.Run.consumables[1]);
            // The battle printout lists the run's items joined by " | ".
            Assert.Contains("items:    " + string.Join(" | ", RunState.Run.consumables), printed);
        }

        [Fact]
        public void KillWithTheItemSlotsFullDrawsTheConsumableSquirrel()
        {
            // Filling all three item slots leaves no room for a drawn item.
            RunState.Run.consumables.AddRange(new[] { "SquirrelBottle", "GooBottle", "SpecialDagger" });
            Loaded.Battle("player 0 Bullfrog 3/3 Cache", "opponent 0 Bullfrog 1/1", "turn player");
            // The count stays at 3, so no item was added.
            Assert.Equal(3, RunState.Run.consumables.Count);
            Assert.Equal("GALROVIA_CONSUMABLE_SQUIRREL", Assert.Single(Singleton<PlayerHand>.Instance.CardsInHand).Info.name);
        }
    }
}
