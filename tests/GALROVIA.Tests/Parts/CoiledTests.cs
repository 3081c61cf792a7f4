/*
 * Checks the Coiled sigil on one shared board: two 1-power allies in slots 0 and 1 attack ahead of
 * Coiled in slot 2. The first test plays a full player turn and expects the stacks to be gone,
 * while the second stops after combat so the stacks must last through the opponent's turn.
 */
using DiskCardGame;
using UnityEngine;
using Xunit;

namespace GALROVIA.Tests.Parts
{
    public class CoiledTests
    {
        private static readonly string[] TwoAlliesBeforeIt =
            { "player 0 Bullfrog 1/3", "player 1 Bullfrog 1/3", "player 2 Squirrel 0/2 Coiled", "opponent 0 Bullfrog 0/5", "opponent 1 Bullfrog 0/5" };

        [Fact]
        public void EachAllyHitGivesOneAttackUntilItsOwnersTurnEnds()
        {
            // The load output must list the Coiled plugin with its version and id before any
            // battle relies on it.
            Assert.Contains("plugin GALROVIA Coiled 1.0.0 (GALROVIA.Coiled)", Loaded.Output);
            Loaded.Battle(TwoAlliesBeforeIt);
            Engine.Run(Singleton<TurnManager>.Instance.PlayTurn(true));
            // The two allies hit their blockers for 1 each, then Coiled, at 0 attack with 2 stacks, hits the scales for 2.
            Assert.Equal(2, Singleton<LifeManager>.Instance.OpponentDamage);
            // The player's turn has ended by now, so the stacks are cleared and Coiled is back to
            // its printed 0 attack.
            Assert.Equal(0, Singleton<BoardManager>.Instance.playerSlots[2].Card.Attack);
        }

        [Fact]
        public void StacksLastThroughTheOpponentsTurn()
        {
            Loaded.Battle(TwoAlliesBeforeIt);
            var coiled = Singleton<BoardManager>.Instance.playerSlots[2].Card;
            // Only the combat phase runs, not the whole turn, so its owner's turn never ends and
            // both stacks, 2 attack, must outlast the opponent's turn.
            Engine.Run(Singleton<CombatPhaseManager>.Instance.DoCombatPhase(true));
            Engine.Run(Singleton<TurnManager>.Instance.PlayTurn(false));
            Assert.Equal(2, coiled.Attack);
        }
    }
}
