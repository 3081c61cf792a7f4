/*
 * Tests the Bone Devourer sigil. Its bearer eats the first bone of each bone gain and grows on
 * every third bone eaten. When the bearer itself dies, its own bone reaches the player.
 */
using DiskCardGame;
using UnityEngine;
using Xunit;

namespace GALROVIA.Tests.Parts
{
    public class BoneDevourerTests
    {
        [Fact]
        public void EatsEachBoneGainedAndGrowsOnTheThird()
        {
            Assert.Contains("plugin GalroVia Bone Devourer Sigil 1.0.0 (GALROVIA.Bone_Devourer_sigil)", Loaded.Output);
            // Each of the three 1/1 Bullfrogs kills the Squirrel across from it, giving three
            // separate one-bone gains. The Devourer in slot 3 is out of reach.
            Loaded.Battle("player 3 Squirrel 0/2 Bone Devourer", "player 0 Squirrel", "player 1 Squirrel", "player 2 Squirrel",
                "opponent 0 Bullfrog 1/1", "opponent 1 Bullfrog 1/1", "opponent 2 Bullfrog 1/1", "turn opponent");
            var devourer = Singleton<BoardManager>.Instance.playerSlots[3].Card;
            // Eating the third bone grows it from 0/2 to 1/3.
            Assert.Equal((1, 3), (devourer.Attack, devourer.Health));
            // All three bones were eaten, so the player holds none.
            Assert.Equal(0, Singleton<ResourcesManager>.Instance.PlayerBones);
        }

        [Fact]
        public void EatsOnlyTheFirstBoneOfAGain()
        {
            Loaded.Battle("player 0 Squirrel 0/2 Bone Devourer");
            // One call adds three bones, which counts as a single gain.
            Engine.Run(Singleton<ResourcesManager>.Instance.AddBones(3, null));
            // Only the first of the three bones is eaten, so 3 − 1 = 2 remain.
            Assert.Equal(2, Singleton<ResourcesManager>.Instance.PlayerBones);
        }

        [Fact]
        public void DyingDevourerLeavesItsOwnBone()
        {
            // The Devourer in slot 0 is sacrificed to play the Bullfrog, and the one bone it
            // leaves is not eaten.
            Loaded.Battle("player 0 Squirrel 0/2 Bone Devourer", "hand Bullfrog 1/1", "play 0 1 0");
            Assert.Equal(1, Singleton<ResourcesManager>.Instance.PlayerBones);
        }
    }
}
