/*
 * Checks that card data naming an evolution makes TestEgg count down over two turns, turn into the
 * named card, show its dialogue once in red and record it in the save file.
 */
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

        /// <summary>
        /// Runs before every test: it makes sure the plugin is loaded, creates TestEgg only if it
        /// is missing, and resets the GALROVIA save to an empty JSON object so lines seen in
        /// earlier tests cannot hide this one.
        /// </summary>
        public EvolutionTests()
        {
            _ = Loaded.Output;
            if (!CardLoader.AllData.Any(c => c.name == "TestEgg")) CardManager.New("GALROVIA", "TestEgg", "Egg", 0, 1);
            File.WriteAllText(Path.Combine(Application.persistentDataPath, "GALROVIA_Save.json"), "{}");
            SaveManager.SaveFile.Initialize();
        }

        [Fact]
        public void CardDataNamesAnEvolutionThatCountsDownThenEvolvesWithItsRedLineOnce()
        {
            // Card data naming an evolution, as a card pack outside this repository gives it; read at the next scene load (the battle).
            var output = Loaded.Battle($"card GALROVIA_ABERRATION_FLESH {{GALROVIA_EvolveFrom=TestEgg, GALROVIA_EvolveTurns=2, GALROVIA_EvolveDialogue={Line}}}", "battle",
                "player 3 Squirrel", "player 0 TestEgg Evolve", "player 1 TestEgg Evolve", "turn player", "turn player");
            // The number in the icon name drops from 2 to 1 after the first player turn.
            Assert.Contains("player:   TestEgg 0/1 [Evolve (ability_evolve_2)] | TestEgg 0/1 [Evolve (ability_evolve_2)] | - | Squirrel 0/1", output);
            Assert.Contains("player:   TestEgg 0/1 [Evolve (ability_evolve_1)] | TestEgg 0/1 [Evolve (ability_evolve_1)] | - | Squirrel 0/1", output);
            var board = Singleton<BoardManager>.Instance;
            // After the second turn both eggs have become the named card, and the Squirrel in slot
            // 3 is unchanged.
            Assert.Equal("GALROVIA_ABERRATION_FLESH", board.playerSlots[0].Card.Info.name);
            Assert.Equal("GALROVIA_ABERRATION_FLESH", board.playerSlots[1].Card.Info.name);
            // Two eggs evolve, but the red line is printed only once.
            Assert.Single(output.Split('\n'), l => l.Contains("dialogue: " + Line + " (colour 0.65, 0.05, 0.05)"));
            Assert.Contains("GALROVIA_ABERRATION_FLESH", File.ReadAllText(Path.Combine(Application.persistentDataPath, "GALROVIA_Save.json")));
        }
    }
}
