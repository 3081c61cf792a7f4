/*
 * Checks that Wolf and Warg makes another sigil on the same card act one extra time. This covers a
 * triggered sigil, DoubleStrike, an activated sigil and auras. An aura applied against a
 * MadeOfStone card is the exception.
 */
using DiskCardGame;
using Xunit;

namespace GALROVIA.Tests.Parts
{
    public class WolfAndWargTests
    {
        [Fact]
        public void AnotherTriggeredSigilTriggersTwice()
        {
            Assert.Contains("sigil Wolf and Warg (power 5): When another sigil on [creature] triggers, it triggers an additional time.", Loaded.Output);
            Loaded.Battle("player 0 Squirrel 0/2 Entangle, Wolf and Warg", "opponent 0 Bullfrog 5/2", "turn opponent");
            // Entangle, firing twice when the 5-power Bullfrog attacks, must leave it at 1 attack.
            Assert.Equal(1, Singleton<BoardManager>.Instance.opponentSlots[0].Card.Attack);
        }

        [Fact]
        public void DoubleStrikeStrikesOnceMore()
        {
            Loaded.Battle("player 1 Squirrel 1/5 DoubleStrike, Wolf and Warg", "turn player");
            // DoubleStrike's two strikes plus one more give three 1-power hits, for 3 damage.
            Assert.Equal(3, Singleton<LifeManager>.Instance.OpponentDamage);
        }

        [Fact]
        public void ActivatedSigilActivatesOnceMore()
        {
            Loaded.Battle("player 2 Squirrel 1/1 ActivatedStatsUp, Wolf and Warg", "activate 2");
            // A single activation must take the card from 1 to 3 attack.
            Assert.Equal(3, Singleton<BoardManager>.Instance.playerSlots[2].Card.Attack);
        }

        [Fact]
        public void AuraCountsOnceMoreButNotAgainstStone()
        {
            Loaded.Battle("player 1 Squirrel 0/1", "player 2 Squirrel 0/1 BuffNeighbours, Wolf and Warg",
                "opponent 0 Squirrel 3/1 MadeOfStone", "player 0 Squirrel 1/1 DebuffEnemy, Wolf and Warg");
            var board = Singleton<BoardManager>.Instance;
            // BuffNeighbours counted twice takes the slot 1 neighbour from 0 to 2 attack.
            Assert.Equal(2, board.playerSlots[1].Card.Attack);
            // DebuffEnemy is doubled as well, but the MadeOfStone card must keep all 3 attack.
            Assert.Equal(3, board.opponentSlots[0].Card.Attack);
        }
    }
}
