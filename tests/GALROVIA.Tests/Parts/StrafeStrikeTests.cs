/*
 * Checks that Strafe Strike makes the card attack again after it moves with the strafe sigil.
 */
using DiskCardGame;
using Xunit;

namespace GALROVIA.Tests.Parts
{
    public class StrafeStrikeTests
    {
        [Fact]
        public void AttacksAfterItMoves()
        {
            Assert.Contains("sigil Strafe Strike (power 4): After [creature] moves, it attacks.", Loaded.Output);
            Loaded.Battle("player 2 Squirrel 1/3 SquirrelStrafe, Strafe Strike", "turn player");
            // A 1-power card scoring 2 means it attacked twice in one turn, once more after
            // moving.
            Assert.Equal(2, Singleton<LifeManager>.Instance.OpponentDamage);
        }
    }
}
