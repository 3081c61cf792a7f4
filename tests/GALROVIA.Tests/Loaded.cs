using System.IO;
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

        static Loaded()
        {
            // A new player's data: nothing seen or saved by earlier runs on this machine.
            foreach (var save in new[] { "GALROVIA_Save.json", "SaveFile.gwsave" })
                File.Delete(Path.Combine(UnityEngine.Application.persistentDataPath, save));
            var writer = new StringWriter();
            Plugins.Load(writer);
            Output = writer.ToString();
        }

        /// <summary>A new battle with the given lines played; returns what the host printed.</summary>
        public static string Battle(params string[] lines)
        {
            _ = Output;
            var writer = new StringWriter();
            new BattleFile(writer).Play(lines);
            return writer.ToString();
        }
    }
}
