/*
 * Checks the Annihilation sigil. At its owner's turn end it kills enemies under 2 Health and adds
 * 1 Power for each kill. At the opponent's turn end it does nothing.
 */
using System.Linq;
using DiskCardGame;
using Xunit;

namespace GALROVIA.Tests.Parts
{
    public class AnnihilationTests
    {
        [Fact]
        public void OwnersTurnEndKillsWeakEnemiesAndGainsAttackForEach()
        {
            Assert.Contains("sigil Annihilation (power 5): At the end of the turn, [creature] kills all creatures with less than 2 Health. For each creature killed this way, [creature] gains 1 Power.", Loaded.Output);
            Loaded.Battle("player 2 Squirrel 0/3 Annihilation", "player 3 Squirrel 0/1",
                "opponent 0 Squirrel 0/1", "opponent 1 Bullfrog 0/2", "opponent 3 Squirrel 0/1", "turn player");
            var board = Singleton<BoardManager>.Instance;
            // The 1-Health Squirrels in slots 0 and 3 are gone. The 2-Health Bullfrog stays,
            // because only less than 2 counts.
            Assert.Equal(new[] { null, "Bullfrog", null, null }, board.opponentSlots.Select(s => s.Card?.Info.name));
            // The card starts with 0 Power and gains one for each of the two kills.
            Assert.Equal(2, board.playerSlots[2].Card.Attack);
            // The allied Squirrel in slot 3 also has 1 Health but is spared.
            Assert.NotNull(board.playerSlots[3].Card);
        }

        [Fact]
        public void OpponentsTurnEndLeavesTheBoardAlone()
        {
            Loaded.Battle("player 2 Squirrel 0/3 Annihilation", "opponent 0 Squirrel 0/1", "turn opponent");
            Assert.NotNull(Singleton<BoardManager>.Instance.opponentSlots[0].Card);
        }
    }
}
