using DiskCardGame;
using GALROVIA.Blessing;
using UnityEngine;
using Xunit;

namespace GALROVIA.Tests.Parts
{
    public class BlessingTests
    {
        public BlessingTests() => _ = Loaded.Output;

        [Fact]
        public void WindBlessedCardCountsAsSubmergedUntilTheOtherSidesUpkeep()
        {
            Loaded.Battle("player 0 Squirrel");
            var card = Singleton<BoardManager>.Instance.playerSlots[0].Card;
            WindBlessingRuntime.Add(card);
            Assert.True(card.HasAbility(Ability.Submerge));
            Engine.Run(Singleton<TurnManager>.Instance.PlayTurn(true));
            Assert.True(card.HasAbility(Ability.Submerge));
            Engine.Run(Singleton<TurnManager>.Instance.PlayTurn(false));
            Assert.False(card.HasAbility(Ability.Submerge));
        }
    }
}
