using System.IO;
using System.Linq;
using DiskCardGame;
using InscryptionAPI.Card;
using UnityEngine;
using Xunit;

namespace GALROVIA.Tests.Parts
{
    public class EvolutionTests
    {
        private const string Line = "The flesh folds into something wrong.";

        public EvolutionTests()
        {
            _ = Loaded.Output;
            // Card data naming an evolution, as a card pack outside this repository gives it; read at the next scene load.
            if (!CardLoader.AllData.Any(c => c.name == "TestEgg")) CardManager.New("GALROVIA", "TestEgg", "Egg", 0, 1);
            CardLoader.AllData.First(c => c.name == "GALROVIA_ABERRATION_FLESH").SetExtendedProperty("GALROVIA_EvolveFrom", "TestEgg")
                .SetExtendedProperty("GALROVIA_EvolveTurns", 2).SetExtendedProperty("GALROVIA_EvolveDialogue", Line);
            File.WriteAllText(Path.Combine(Application.persistentDataPath, "GALROVIA_Save.json"), "{}");
            SaveManager.SaveFile.Initialize();
        }

        [Fact]
        public void BaseCardCountsDownItsTurnsThenEvolvesWithItsRedLineOnce()
        {
            Loaded.Battle("player 3 Squirrel", "player 0 TestEgg Evolve", "player 1 TestEgg Evolve");
            var board = Singleton<BoardManager>.Instance;
            Assert.Equal("ability_evolve_2", board.playerSlots[0].Card.RenderInfo.overriddenAbilityIcons[Ability.Evolve].name);
            var text = Singleton<TextDisplayer>.Instance;
            text.LinesShown.Clear();
            Engine.Run(Singleton<TurnManager>.Instance.PlayTurn(true));
            Assert.Equal("TestEgg", board.playerSlots[0].Card.Info.name);
            Assert.Equal("ability_evolve_1", board.playerSlots[0].Card.RenderInfo.overriddenAbilityIcons[Ability.Evolve].name);
            Engine.Run(Singleton<TurnManager>.Instance.PlayTurn(true));
            Assert.Equal("GALROVIA_ABERRATION_FLESH", board.playerSlots[0].Card.Info.name);
            Assert.Equal("GALROVIA_ABERRATION_FLESH", board.playerSlots[1].Card.Info.name);
            Assert.Equal(new[] { Line + " (colour 0.65, 0.05, 0.05)" }, text.LinesShown);
            Assert.Contains("GALROVIA_ABERRATION_FLESH", File.ReadAllText(Path.Combine(Application.persistentDataPath, "GALROVIA_Save.json")));
        }
    }
}
