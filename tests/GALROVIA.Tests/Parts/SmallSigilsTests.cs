using System;
using System.IO;
using DiskCardGame;
using UnityEngine;
using Xunit;

namespace GALROVIA.Tests.Parts
{
    public class SmallSigilsTests
    {
        /// <summary>Plays the lines as Loaded.Battle does; returns what the parts logged, where the host shows the stacks.</summary>
        internal static string Logged(params string[] lines)
        {
            TextWriter console = Console.Out;
            var writer = new StringWriter();
            Console.SetOut(writer);
            try { Loaded.Battle(lines); }
            finally { Console.SetOut(console); }
            return writer.ToString();
        }

        [Fact]
        public void GluttonyGainsEveryThreeStacksAndKillsOnTheThirdTrigger()
        {
            Loaded.Battle("player 0 Squirrel 2/10 Greed's Sin", "opponent 0 Bullfrog 0/1", "opponent 3 Bullfrog 0/9", "turn player");
            var board = Singleton<BoardManager>.Instance;
            var bearer = board.opponentSlots[3].Card;
            Assert.Equal(1, bearer.Attack); // 5 Gluttony: one trigger, 2 stacks left
            Engine.Run(board.CreateCardInSlot(CardLoader.GetCardByName("Bullfrog"), board.opponentSlots[0]));
            Engine.Run(Singleton<TurnManager>.Instance.PlayTurn(true));
            Assert.True(bearer.Dead); // 7 more: the second and third triggers, then death
        }

        [Fact]
        public void GluttonyGivenDuringAnAttackIsProcessedAfterIt()
        {
            Loaded.Battle("player 0 Otter 2/20 Bloodlust Rising", "opponent 0 Squirrel 0/1", "turn player", "opponent 0 Squirrel 0/1", "turn player");
            var otter = Singleton<BoardManager>.Instance.playerSlots[0].Card;
            Assert.Equal(3, otter.Attack); // two kills, 4 Gluttony: one trigger
            Assert.Equal(21, otter.Health);
        }
    }
}
