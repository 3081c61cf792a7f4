/*
 * Tests the Bones Feast sigil. Each creature sacrificed to play its bearer gives 3 extra bones on
 * top of the usual bone from the death.
 */
using DiskCardGame;
using Xunit;

namespace GALROVIA.Tests.Parts
{
    public class BonesFeastTests
    {
        [Fact]
        public void EachSacrificeForTheCardGivesThreeBones()
        {
            Assert.Contains("plugin GALROVIA Bones Feast 1.0.0 (GALROVIA.BonesFeast)", Loaded.Output);
            Loaded.Battle("player 0 Squirrel", "player 1 Squirrel", "hand Bullfrog 1/1 Bones Feast", "play 0 2 0 1");
            // 3 bones a sacrifice from the sigil, and the 1 bone each dead card leaves.
            Assert.Equal(8, Singleton<ResourcesManager>.Instance.PlayerBones);
        }

        [Fact]
        public void SacrificeForAnotherCardGivesOnlyItsOwnBone()
        {
            // The Squirrel is sacrificed for a plain Bullfrog. The Bones Feast card on the board
            // plays no part, so only the Squirrel's own bone is gained.
            Loaded.Battle("player 0 Squirrel", "player 1 Bullfrog 1/1 Bones Feast", "hand Bullfrog", "play 0 2 0");
            Assert.Equal(1, Singleton<ResourcesManager>.Instance.PlayerBones);
        }
    }
}
