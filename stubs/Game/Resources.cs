// Stand-in for the card game's resource bank: the game's own prefabs and art, none of which the stand-in has.
namespace DiskCardGame
{
    public static partial class ResourceBank
    {
        /// <summary>The stand-in ships no game resources, so every lookup finds nothing, as a missing path would.</summary>
        public static T Get<T>(string pathName) where T : UnityEngine.Object => null;
    }
}
