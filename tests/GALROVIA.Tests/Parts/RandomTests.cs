/*
 * Checks the Random sigil by letting a 1-power attacker strike four times into a full row of
 * high-health blockers. It then reads back which opposing slots lost health.
 */
using System.Linq;
using DiskCardGame;
using Xunit;

namespace GALROVIA.Tests.Parts
{
    public class RandomTests
    {
        [Fact]
        public void RandomStrikesSeededRandomOpposingSlots()
        {
            Assert.Contains("sigil Random (power -1): When [creature] attacks, its target is random.", Loaded.Output);
            Loaded.Battle("player 0 Bullfrog 1/3 Random", "opponent 0 Squirrel 0/9", "opponent 1 Squirrel 0/9",
                "opponent 2 Squirrel 0/9", "opponent 3 Squirrel 0/9", "turn player", "turn player", "turn player", "turn player");
            // Each 0/9 blocker's loss is 9 minus its health, so four 1-damage attacks must add up
            // to 4. At least one must land away from slot 0, the slot directly across from the
            // attacker.
            var hit = Singleton<BoardManager>.Instance.opponentSlots.Where(s => s.Card.Health < 9).ToList();
            Assert.Equal(4, hit.Sum(s => 9 - s.Card.Health));
            Assert.Contains(hit, s => s.Index != 0);
        }
    }
}
