/*
 * Tests Bones Armored. A hit on the bearer is blocked by paying twice its damage in bones, and it
 * lands normally when the player cannot pay.
 */
using DiskCardGame;
using UnityEngine;
using Xunit;

namespace GALROVIA.Tests.Parts
{
    public class BonesArmoredTests
    {
        /// <summary>
        /// The two Squirrels die first and give 2 bones. The Bullfrog 0/3 in slot 2 then takes a
        /// 1-damage hit, which costs 2 × 1 = 2 bones to block.
        /// </summary>
        private static readonly string[] TwoBonesThenAHit =
        {
            "player 0 Squirrel", "player 1 Squirrel", "player 2 Bullfrog 0/3 Bones Armored",
            "opponent 0 Bullfrog 1/1", "opponent 1 Bullfrog 1/1", "opponent 2 Bullfrog 1/1", "turn opponent"
        };

        [Fact]
        public void HitIsBlockedByPayingTwiceItsDamageInBones()
        {
            Assert.Contains("plugin GALROVIA Bones Armored 1.0.0 (GALROVIA.BonesArmored)", Loaded.Output);
            Loaded.Battle(TwoBonesThenAHit);
            // The hit was blocked, so health stays 3 and both bones are spent.
            Assert.Equal(3, Singleton<BoardManager>.Instance.playerSlots[2].Card.Health);
            Assert.Equal(0, Singleton<ResourcesManager>.Instance.PlayerBones);
        }

        [Fact]
        public void HitLandsWhenThePlayerLacksTheBones()
        {
            Loaded.Battle(TwoBonesThenAHit);
            // A second opponent turn finds 0 bones, so the 1 damage lands: 3 → 2.
            Engine.Run(Singleton<TurnManager>.Instance.PlayTurn(false));
            Assert.Equal(2, Singleton<BoardManager>.Instance.playerSlots[2].Card.Health);
        }
    }
}
