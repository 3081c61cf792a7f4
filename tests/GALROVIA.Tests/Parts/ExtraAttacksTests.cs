/*
 * Checks extra attacks from sigils: damage that reaches the scales, excess that becomes teeth,
 * overkill into queued cards, draw sigils that queue cards for the opponent, what strafe leaves
 * behind, and which sigils join the modular pool. Several tests share a 4/3 Squirrel in slot 2
 * with SquirrelStrafe and Strafe Strike.
 */
using System.Linq;
using DiskCardGame;
using UnityEngine;
using Xunit;

namespace GALROVIA.Tests.Parts
{
    public class ExtraAttacksTests
    {
        private const string StrafeStrikeOnFour = "player 2 Squirrel 4/3 SquirrelStrafe, Strafe Strike";

        [Fact]
        public void ExtraAttackDamageReachesTheScalesAndItsExcessBecomesTeeth()
        {
            int teeth = RunState.Run.currency;
            Loaded.Battle(StrafeStrikeOnFour, "turn player");
            // The strikes of the 4-power card put 5 on the scales and add 3 teeth to the run.
            Assert.Equal(5, Singleton<LifeManager>.Instance.OpponentDamage);
            Assert.Equal(teeth + 3, RunState.Run.currency);
        }

        [Fact]
        public void MoneyShortageGivesNoTeeth()
        {
            _ = Loaded.Output;
            // The challenge is looked up by its title, and the finally block removes it so it
            // cannot leak into later tests.
            var challenge = AscensionChallengesUtil.challengeInfos.First(c => c.title == "Money Shortage").challengeType;
            int teeth = RunState.Run.currency;
            AscensionSaveData.Data.activeChallenges.Add(challenge);
            try
            {
                string output = Loaded.Battle(StrafeStrikeOnFour, "turn player");
                Assert.Contains("challenge shown: Money Shortage", output);
                Assert.Equal(teeth, RunState.Run.currency);
            }
            finally { AscensionSaveData.Data.activeChallenges.Remove(challenge); }
        }

        [Fact]
        public void NoTeethWhileTheOpponentHasAnotherLife()
        {
            int teeth = RunState.Run.currency;
            Loaded.Battle(StrafeStrikeOnFour);
            // Lives are set to 2 after setup but before the turn, so the same 5 damage now gives
            // no teeth.
            Singleton<TurnManager>.Instance.Opponent.NumLives = 2;
            Engine.Run(Singleton<TurnManager>.Instance.PlayTurn(true));
            Assert.Equal(teeth, RunState.Run.currency);
        }

        [Fact]
        public void OverkillHitsTheQueuedCardBehindTheTargetUnlessItPreventsAttacks()
        {
            Loaded.Battle("queue 0 Bullfrog 1/6", "queue 1 Bullfrog 1/6", "opponent 0 Squirrel 0/1", "opponent 1 Squirrel 0/1", "player 0 Squirrel 5/9", "player 1 Squirrel 5/9");
            var queue = Singleton<TurnManager>.Instance.Opponent.Queue;
            // PreventAttack on the second queued card keeps the overkill from the 5-power hit away
            // from it.
            queue[1].AddTemporaryMod(new CardModificationInfo(Ability.PreventAttack));
            Engine.Run(Singleton<TurnManager>.Instance.PlayTurn(true));
            // In slot 0 the 5-power hit kills the 0/1 Squirrel, and the 4 left over takes the
            // queued 1/6 down to 2, while the queued card in slot 1 keeps all 6.
            Assert.Equal((2, 6), (queue[0].Health, queue[1].Health));
            // A queued card it kills leaves the queue.
            Loaded.Battle("queue 0 Bullfrog 1/4", "opponent 0 Squirrel 0/1", "player 0 Squirrel 5/9", "turn player");
            // The 4 left over from killing the 0/1 is enough to kill the queued 1/4.
            Assert.Empty(Singleton<TurnManager>.Instance.Opponent.Queue);
        }

        [Fact]
        public void OpponentsDrawSigilQueuesItsCardOrMergesIntoAQueuedOne()
        {
            Loaded.Battle("opponent 1 Squirrel 0/1 DrawAnt");
            // With the queue empty, the DrawAnt card on the opponent side queues a single Ant.
            Assert.Equal("Ant", Singleton<TurnManager>.Instance.Opponent.Queue.Single().Info.name);
            Loaded.Battle("queue 0 Ant", "queue 1 Bullfrog", "queue 2 Bullfrog", "queue 3 Bullfrog", "opponent 1 Squirrel 0/1 DrawAnt");
            var ant = Singleton<TurnManager>.Instance.Opponent.Queue[0];
            // With all four queue slots full, the new Ant merges into the queued one, which ends
            // at 2 attack, and the queue stays at 4.
            Assert.Equal(2, ant.Attack);
            Assert.Equal(4, Singleton<TurnManager>.Instance.Opponent.Queue.Count);
        }

        [Fact]
        public void CardQueuedByADrawSigilSurvivesTheOverkillOfTheStrikeThatMadeIt()
        {
            Loaded.Battle("queue 0 Bullfrog", "queue 1 Bullfrog", "opponent 2 Squirrel 0/1 BeesOnHit", "player 2 Squirrel 5/9", "turn player");
            // The 5-power hit brings BeesOnHit into play and queues a Bee in slot 2, and the
            // overkill from that same hit leaves the Bee alive.
            var bee = Singleton<TurnManager>.Instance.Opponent.Queue.Single(c => c.QueuedSlot.Index == 2);
            Assert.Equal(("Bee", false), (bee.Info.name, bee.Dead));
        }

        [Fact]
        public void SquirrelLeftByStrafeKeepsTheMoversSigilMods()
        {
            Loaded.Battle("player 1 Squirrel 1/3 SquirrelStrafe");
            var mover = Singleton<BoardManager>.Instance.playerSlots[1].Card;
            mover.AddTemporaryMod(new CardModificationInfo(Ability.Flying));
            mover.AddTemporaryMod(new CardModificationInfo(2, 0));
            Engine.Run(Singleton<TurnManager>.Instance.PlayTurn(true));
            var squirrel = Singleton<BoardManager>.Instance.playerSlots[1].Card;
            Assert.Equal("Squirrel", squirrel.Info.name);
            Assert.True(squirrel.HasAbility(Ability.Flying));
            // The mover carried Flying and +2 attack as temporary mods; the Squirrel left behind
            // gets Flying but not the +2, so it stays at 0 attack.
            Assert.Equal(0, squirrel.Attack);
        }

        [Fact]
        public void SniperSentryAndDrawSigilsJoinTheModularPool()
        {
            _ = Loaded.Output;
            foreach (var ability in new[] { Ability.Sniper, Ability.Sentry, Ability.DrawAnt, Ability.SquirrelStrafe })
                Assert.Contains(AbilityMetaCategory.Part1Modular, AbilitiesUtil.GetInfo(ability).metaCategories);
            // The opponent may use Sniper but not SquirrelStrafe.
            Assert.True(AbilitiesUtil.GetInfo(Ability.Sniper).opponentUsable);
            Assert.False(AbilitiesUtil.GetInfo(Ability.SquirrelStrafe).opponentUsable);
        }
    }
}
