/*
 * Checks Cunning, which adds attack equal to the number of sigils on the opposing card, and that a
 * negated sigil drops out of that count.
 */
using DiskCardGame;
using Xunit;

namespace GALROVIA.Tests.Parts
{
    public class CunningTests
    {
        [Fact]
        public void CardGainsAttackForEachSigilOnTheOpposingCard()
        {
            Assert.Contains("sigil Cunning (power 2, learned): When there is a creature opposite [creature], [creature] gains Power equal to the number of sigils on that creature.", Loaded.Output);
            var printed = Loaded.Battle("player 0 Squirrel 0/2 Cunning", "opponent 0 Bullfrog 1/3 Flying, Entangle", "turn player");
            // Flying and Entangle opposite lift the 0-power Squirrel to 2, and its hit takes the
            // 3-health Bullfrog down to 1.
            Assert.Contains("Squirrel 2/2 [Cunning]", printed);
            Assert.Equal(1, Singleton<BoardManager>.Instance.opponentSlots[0].Card.Health);
        }

        [Fact]
        public void NegatedSigilIsNotCounted()
        {
            Loaded.Battle("player 0 Squirrel 0/2 Cunning", "opponent 0 Bullfrog 1/3 Flying, Entangle");
            var board = Singleton<BoardManager>.Instance;
            var mod = new CardModificationInfo();
            mod.negateAbilities.Add(Ability.Flying);
            board.opponentSlots[0].Card.AddTemporaryMod(mod);
            // With Flying negated only Entangle still counts, so attack falls from 2 to 1 without
            // another turn being played.
            Assert.Equal(1, board.playerSlots[0].Card.Attack);
        }
    }
}
