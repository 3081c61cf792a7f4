// Stand-in for the card game's resource bank: the game's own prefabs and art, none of which the stand-in has.
namespace DiskCardGame
{
    public static partial class ResourceBank
    {
        /// <summary>The stand-in ships no game resources but the game's art textures, each a plain texture named after its file; any other lookup finds nothing, as a missing path would.</summary>
        public static T Get<T>(string pathName) where T : UnityEngine.Object =>
            typeof(T) == typeof(UnityEngine.Texture) && pathName.StartsWith("Art/") ? new UnityEngine.Texture2D(0, 0) { name = System.IO.Path.GetFileName(pathName) } as T : null;
    }
}
