/*
 * Checks the wind blessing. A card put into WindBlessingRuntime has Submerge after its side's
 * turn, so the enemy's attack goes past it to the player. The other side's turn then removes
 * Submerge again.
 */
using DiskCardGame;
using GALROVIA.Blessing;
using UnityEngine;
using Xunit;

namespace GALROVIA.Tests.Parts
{
    public class BlessingTests
    {
        /// <summary>
        /// Output is read only for what getting it does; the value itself is discarded.
        /// </summary>
        public BlessingTests() => _ = Loaded.Output;

        [Fact]
        public void WindBlessedCardSubmergesAndIsNotHitUntilTheOtherSidesUpkeepEndsTheBlessing()
        {
            Loaded.Battle("player 0 Squirrel 0/2", "opponent 0 Bullfrog 1/5");
            var card = Singleton<BoardManager>.Instance.playerSlots[0].Card;
            // As 018 blesses a card: into the runtime, then its board effects refreshed.
            WindBlessingRuntime.Add(card);
            card.UpdateFaceUpOnBoardEffects();
            Engine.Run(Singleton<TurnManager>.Instance.PlayTurn(true));
            Assert.True(card.HasAbility(Ability.Submerge));
            Engine.Run(Singleton<TurnManager>.Instance.PlayTurn(false));
            Assert.False(card.HasAbility(Ability.Submerge));
            // The card kept its 2 Health, and the Bullfrog's 1 Power reached the player instead.
            Assert.Equal(2, card.Health);
            Assert.Equal(1, Singleton<LifeManager>.Instance.PlayerDamage);
        }
    }
}
