using DiskCardGame;
using Xunit;

namespace GALROVIA.Tests.Parts
{
    public class CacheTests
    {
        [Fact]
        public void KillGivesTheRunARandomItem()
        {
            Assert.Contains("plugin GALROVIA Cache 1.0.0 (GALROVIA.Cache)", Loaded.Output);
            RunState.Run = new RunState();
            var printed = Loaded.Battle("player 0 Bullfrog 3/3 Cache", "opponent 0 Bullfrog 1/1", "turn player");
            Assert.Single(RunState.Run.consumables);
            Assert.Contains("items:    " + RunState.Run.consumables[0], printed);
        }

        [Fact]
        public void KillWithTheItemSlotsFullDrawsTheConsumableSquirrel()
        {
            RunState.Run = new RunState();
            RunState.Run.consumables.AddRange(new[] { "SquirrelBottle", "GooBottle", "SpecialDagger" });
            Loaded.Battle("player 0 Bullfrog 3/3 Cache", "opponent 0 Bullfrog 1/1", "turn player");
            Assert.Equal(3, RunState.Run.consumables.Count);
            Assert.Equal("GALROVIA_CONSUMABLE_SQUIRREL", Assert.Single(Singleton<PlayerHand>.Instance.CardsInHand).Info.name);
        }
    }
}
