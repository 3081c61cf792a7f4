// Stand-in for the card game's save file and its seeded randomness: the run's seed, and values drawn from a seed.
namespace DiskCardGame
{
    public partial class SaveFile
    {
        private int randomSeed;
        public int GetCurrentRandomSeed() => randomSeed;
        /// <summary>The stand-in's own handle: the seed as it is, then moved on, as the run moves it after each draw, node and battle.</summary>
        internal int NextRandomSeed() => randomSeed++;
    }

    public static partial class SaveManager
    {
        public static SaveFile SaveFile { get; } = new SaveFile();
    }

    /// <summary>Values drawn from a seed: the same seed gives the same value.</summary>
    public static partial class SeededRandom
    {
        public static float Value(int seed) => (float)new System.Random(seed).NextDouble();
        public static int Range(int min, int max, int seed) => max <= min ? min : new System.Random(seed).Next(min, max);
    }
}
