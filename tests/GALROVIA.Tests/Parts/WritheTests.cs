/*
 * Checks Writhe. A lethal hit leaves the bearer at 1 health and takes the excess damage from its
 * attack. Excess larger than its attack kills it. An attacker with Vampire hitting it heals only
 * once.
 */
using DiskCardGame;
using Xunit;

namespace GALROVIA.Tests.Parts
{
    public class WritheTests
    {
        [Fact]
        public void LethalHitLeavesOneHealthAndTakesTheExcessFromAttack()
        {
            var output = Loaded.Battle("player 0 Squirrel 3/2 Writhe", "opponent 0 Bullfrog 3/5", "turn opponent", "opponent 0 Bee 1/5", "turn opponent");
            // 3 damage on 2 health leaves 1 health and an excess of 2, taking attack from 3 to 1.
            Assert.Contains("player:   Squirrel 1/1 [Writhe]", output);
            // A second lethal hit takes its excess on top of the first loss.
            var card = Singleton<BoardManager>.Instance.playerSlots[0].Card;
            // The Bee's 1 damage on 1 health has an excess of 1, taking attack from 1 to 0.
            Assert.Equal((0, 1), (card.Attack, card.Health));
        }

        [Fact]
        public void AVampireHittingItHealsOnce()
        {
            Loaded.Battle("player 0 Squirrel 3/5 Vampire", "opponent 0 Bullfrog 2/9", "turn opponent", "opponent 0 Bullfrog 3/2 Writhe", "turn player");
            // The Vampire drops from 5 to 3 health on the opponent's turn. Its single 3-damage hit
            // on the 2-health Writhe card heals it once, to 4.
            Assert.Equal(4, Singleton<BoardManager>.Instance.playerSlots[0].Card.Health);
        }

        [Fact]
        public void ExcessAboveAttackKillsTheCard()
        {
            Loaded.Battle("player 0 Squirrel 0/2 Writhe", "opponent 0 Bullfrog 3/5", "turn opponent");
            // 3 damage on 2 health leaves an excess of 2, more than the bearer's 0 attack, so the
            // card dies and the slot is empty.
            Assert.Null(Singleton<BoardManager>.Instance.playerSlots[0].Card);
        }
    }
}
