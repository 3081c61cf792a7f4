/*
 * These tests cover Writhe: a lethal hit leaves the card at 1 health and takes the excess damage
 * from its attack, and the card dies once that excess reaches its attack.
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
            var output = Loaded.Battle("player 0 Squirrel 4/2 Writhe", "opponent 0 Bullfrog 3/5", "turn opponent", "opponent 0 Bee 1/5", "turn opponent");
            // The card takes 3 damage at 2 health. One point brings it to 1 health and the other 2
            // are excess, so it goes from 4/2 to 2/1.
            Assert.Contains("player:   Squirrel 2/1 [Writhe]", output);
            // A second lethal hit takes its excess on top of the first loss.
            var card = Singleton<BoardManager>.Instance.playerSlots[0].Card;
            Assert.Equal((1, 1), (card.Attack, card.Health));
        }

        [Fact]
        public void AVampireHittingItHealsOnce()
        {
            // After the first hit the Vampire is at 3 health. Its lethal 3-damage strike on the
            // 2-health Writhe card then heals it once, to 4.
            Loaded.Battle("player 0 Squirrel 3/5 Vampire", "opponent 0 Bullfrog 2/9", "turn opponent", "opponent 0 Bullfrog 3/2 Writhe", "turn player");
            Assert.Equal(4, Singleton<BoardManager>.Instance.playerSlots[0].Card.Health);
        }

        [Fact]
        public void ExcessOfAtLeastItsAttackKillsTheCard()
        {
            // Excess 2 exceeds attack 0.
            Loaded.Battle("player 0 Squirrel 0/2 Writhe", "opponent 0 Bullfrog 3/5", "turn opponent");
            Assert.Null(Singleton<BoardManager>.Instance.playerSlots[0].Card);
            // Excess equal to its attack would leave it at 0 attack: it dies too.
            Loaded.Battle("player 0 Squirrel 2/2 Writhe", "opponent 0 Bullfrog 3/5", "turn opponent");
            Assert.Null(Singleton<BoardManager>.Instance.playerSlots[0].Card);
        }

        [Fact]
        public void ADeathShieldTakesTheLethalHit()
        {
            Loaded.Battle("player 0 Bullfrog 3/2 Molting, Writhe", "opponent 0 Bullfrog 0/20", "turn player", "turn opponent", "turn player",
                "opponent 0 Bullfrog 3/9", "turn opponent");
            var card = Singleton<BoardManager>.Instance.playerSlots[0].Card;
            // The death shield absorbs the 3-damage hit, so attack and health stay at 3/2 and only
            // the shield is gone.
            Assert.Equal((3, 2, false), (card.Attack, card.Health, card.HasAbility(Ability.DeathShield)));
        }
    }
}
