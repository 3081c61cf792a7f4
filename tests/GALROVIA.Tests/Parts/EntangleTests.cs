/*
 * Checks Entangle's rulebook text and that its killer loses 2 attack, except when the killer is
 * already dead.
 */
using System.Linq;
using DiskCardGame;
using UnityEngine;
using Xunit;

namespace GALROVIA.Tests.Parts
{
    public class EntangleTests
    {
        [Fact]
        public void StartLoadsEntangleWithItsRulebookText()
        {
            Assert.Contains("plugin GALROVIA Entangle 1.0.0 (GALROVIA.Entangle)", Loaded.Output);
            Assert.Contains("sigil Entangle (power 3, learned): When [creature] is killed, the creature that killed it permanently loses 2 attack.", Loaded.Output);
        }

        [Fact]
        public void KillerOfAnEntangledCardLosesTwoAttack()
        {
            Loaded.Battle("player 0 Squirrel 0/2 Entangle", "opponent 0 Bullfrog 3/2", "turn opponent");
            var board = Singleton<BoardManager>.Instance;
            Assert.Null(board.playerSlots[0].Card);
            // The 3/2 Bullfrog kills the 0/2 Squirrel and drops from 3 attack to 1.
            Assert.Equal(1, board.opponentSlots[0].Card.Attack);
        }

        [Fact]
        public void KillerAlreadyDeadGetsNoPenalty()
        {
            Loaded.Battle("player 0 Squirrel 0/2 Entangle", "opponent 0 Bullfrog 3/2");
            var board = Singleton<BoardManager>.Instance;
            var entangled = board.playerSlots[0].Card;
            var killer = board.opponentSlots[0].Card;
            // The killer dies first, and then the Entangled card dies naming it as the killer; the
            // dead killer must receive no temporary mods.
            Engine.Run(killer.Die(false));
            Engine.Run(entangled.Die(false, killer));
            Assert.True(entangled.Dead);
            Assert.Empty(killer.TemporaryMods);
        }
    }
}
