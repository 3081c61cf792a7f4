/*
 * Tests Bone Strike. The player's bearer spends the player's bones two at a time, and each pair
 * adds one attack to a later strike. The opponent's bearer never touches the player's bones.
 */
using DiskCardGame;
using Xunit;

namespace GALROVIA.Tests.Parts
{
    public class BoneStrikeTests
    {
        [Fact]
        public void EverySecondBoneSpentStoresAnExtraAttack()
        {
            // The opponent's turn kills both 0/1 Squirrels, leaving 2 bones. A Bone Strike 1/5
            // then takes slot 1 and attacks three times.
            Loaded.Battle("player 1 Squirrel 0/1", "player 2 Squirrel 0/1", "opponent 1 Bullfrog 1/20", "opponent 2 Bullfrog 1/20", "turn opponent",
                "player 1 Squirrel 1/5 Bone Strike", "turn player", "turn player", "turn player");
            // The Bullfrog has 20 health. Three base hits of 1 plus one stored extra attack paid
            // for by the 2 bones come to 4 damage, leaving 16.
            Assert.Equal(16, Singleton<BoardManager>.Instance.opponentSlots[1].Card.Health);
            Assert.Equal(0, Singleton<ResourcesManager>.Instance.PlayerBones);
        }

        [Fact]
        public void AnOpponentsBoneStrikeSpendsNoneOfThePlayersBones()
        {
            // The dead Squirrel's one bone is still the player's after two opponent turns of Bone
            // Strike attacks.
            Loaded.Battle("player 1 Squirrel 0/1", "opponent 1 Bullfrog 1/20 Bone Strike", "turn opponent", "turn opponent");
            Assert.Equal(1, Singleton<ResourcesManager>.Instance.PlayerBones);
        }
    }
}
