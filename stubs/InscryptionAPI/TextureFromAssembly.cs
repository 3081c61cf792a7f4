// Stand-in for the modding library's texture helper reading an image embedded in a plugin's DLL.
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;

namespace InscryptionAPI.Helpers
{
    public static partial class TextureHelper
    {
        /// <summary>The image embedded in the assembly under a resource name ending with the name given.</summary>
        public static Texture2D GetImageAsTexture(string pathCondition, Assembly target, FilterMode filterMode = FilterMode.Point)
        {
            string resource = target.GetManifestResourceNames().FirstOrDefault(n => n.EndsWith(pathCondition))
                ?? throw new FileNotFoundException($"no image {pathCondition} in {target.GetName().Name}");
            using var stream = new MemoryStream();
            target.GetManifestResourceStream(resource).CopyTo(stream);
            byte[] bytes = stream.ToArray();
            return new Texture2D(ReadBigEndian(bytes, 16), ReadBigEndian(bytes, 20)) { name = Path.GetFileNameWithoutExtension(pathCondition), filterMode = filterMode };
        }
    }
}
