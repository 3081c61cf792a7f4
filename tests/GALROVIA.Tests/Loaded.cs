using System;
using System.IO;
using System.Runtime.CompilerServices;
using GALROVIA.Host;
using Xunit;

// Tests share the game's singletons, so they run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace GALROVIA.Tests
{
    /// <summary>The plugins, loaded once per test run as the host loads them; Output is what the host printed.</summary>
    public static class Loaded
    {
        public static readonly string Output;

        /// <summary>Each test run keeps the game's data (save files) in a fresh folder of its own: a new player's data.</summary>
        [ModuleInitializer]
        internal static void FreshDataFolder() =>
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", Directory.CreateTempSubdirectory("galrovia-tests").FullName);

        static Loaded()
        {
            var writer = new StringWriter();
            Plugins.Load(writer);
            Output = writer.ToString();
        }

        /// <summary>A save file with no line seen, read back as the game initialises its save.</summary>
        public static void NoLineSeen()
        {
            _ = Output;
            File.WriteAllText(Path.Combine(UnityEngine.Application.persistentDataPath, "GALROVIA_Save.json"), "{}");
            DiskCardGame.SaveManager.SaveFile.Initialize();
        }

        /// <summary>Sets the run's seed, as a save file read back would hold it.</summary>
        public static void SetRunSeed(int seed) =>
            HarmonyLib.AccessTools.Field(typeof(DiskCardGame.SaveFile), "randomSeed").SetValue(DiskCardGame.SaveManager.SaveFile, seed);

        /// <summary>A new battle with the given lines played, each of which the host must read; returns what the host printed.</summary>
        public static string Battle(params string[] lines)
        {
            _ = Output;
            var writer = new StringWriter();
            new BattleFile(writer).Play(lines);
            Assert.DoesNotContain("  skipped: ", writer.ToString());
            return writer.ToString();
        }
    }
}
