/*
 * Checks Wind's Blessing at the player's upkeep. The bearer and its neighbours gain Submerge, a
 * wind sound and a roar play, and the bearer's portrait changes. The dialogue line appears once
 * and is recorded in the save file. xUnit runs the constructor before every test, so each test
 * starts from an empty save.
 */
using System;
using System.IO;
using System.Linq;
using DiskCardGame;
using UnityEngine;
using Xunit;

namespace GALROVIA.Tests.Parts
{
    public class WindsBlessingTests
    {
        private const string Line = "dialogue: It spreads its wings, sending creatures soaring into the sky.";
        /// <summary>
        /// Slot 1 holds the bearer between a plain Squirrel and a Squirrel that already has Flying.
        /// Each test adds its own turns after these lines.
        /// </summary>
        private static readonly string[] Board = { "player 0 Squirrel", "player 1 FENTEVO_PTEROSAUR 1/1 Wind's Blessing", "player 2 Squirrel 1/1 Flying" };

        public WindsBlessingTests()
        {
            // The value is discarded; only the read matters, and it happens before the save file
            // is overwritten.
            _ = Loaded.Output;
            // A save file with no line seen, read back as the game initialises its save.
            File.WriteAllText(Path.Combine(Application.persistentDataPath, "GALROVIA_Save.json"), "{}");
            SaveManager.SaveFile.Initialize();
        }

        [Fact]
        public void PlayersUpkeepBlessesTheCardAndItsNeighboursWithSoundPortraitAndFirstTimeLine()
        {
            // Console output is redirected to a StringWriter to catch the sound messages. The
            // finally block restores it even if the battle throws, so later output is not lost.
            var console = Console.Out;
            var sounds = new StringWriter();
            Console.SetOut(sounds);
            string output;
            try { output = Loaded.Battle(Board.Append("turn player").ToArray()); }
            finally { Console.SetOut(console); }
            // The bearer and its slot 0 neighbour show Submerge and are face down. The slot 2
            // Squirrel, which already flies, gains nothing.
            Assert.Contains("player:   Squirrel 0/1 [Submerge] (face down) | FENTEVO_PTEROSAUR 1/1 [Wind's Blessing, Submerge] (face down) | Squirrel 1/1 [Flying] | -", output);
            Assert.Contains(Line, output);
            Assert.Contains("Playing wind sound", sounds.ToString());
            Assert.Contains("Playing pterosaur roar", sounds.ToString());
            Assert.Equal("FENTEVO_PTEROSAUR_3", Singleton<BoardManager>.Instance.playerSlots[1].Card.RenderInfo.portrait.name);
            // The save, reset to "{}" in the constructor, must now record WindBlessing.
            Assert.Contains("WindBlessing", File.ReadAllText(Path.Combine(Application.persistentDataPath, "GALROVIA_Save.json")));
        }

        [Fact]
        public void LineIsShownOnlyAtTheFirstUpkeep()
        {
            string output = Loaded.Battle(Board.Concat(new[] { "turn player", "turn opponent", "turn player" }).ToArray());
            // Two player upkeeps run, yet the line may appear on only one output line.
            Assert.Equal(1, output.Split('\n').Count(l => l.Contains(Line)));
        }
    }
}
