// Stand-in for the modding library's texture helper: reads the named PNG from the plugins folder.
using System;
using System.IO;
using System.Linq;
using BepInEx;
using UnityEngine;

namespace InscryptionAPI.Helpers
{
    public static partial class TextureHelper
    {
        public static Texture2D GetImageAsTexture(string pathCondition, FilterMode filterMode = FilterMode.Point)
        {
            string file = Directory.GetFiles(Paths.PluginPath, Path.GetFileName(pathCondition), SearchOption.AllDirectories)
                .FirstOrDefault(f => f.Replace('\\', '/').EndsWith(pathCondition.Replace('\\', '/'), StringComparison.Ordinal))
                ?? throw new FileNotFoundException($"no image {pathCondition} under {Paths.PluginPath}");
            byte[] bytes = File.ReadAllBytes(file);
            return new Texture2D(ReadBigEndian(bytes, 16), ReadBigEndian(bytes, 20))
            {
                name = Path.GetFileNameWithoutExtension(file), filterMode = filterMode
            };
        }

        /// <summary>A PNG's width and height stand big-endian at bytes 16 and 20 of its header.</summary>
        private static int ReadBigEndian(byte[] bytes, int offset) =>
            bytes.Length < offset + 4 ? 0 : bytes[offset] << 24 | bytes[offset + 1] << 16 | bytes[offset + 2] << 8 | bytes[offset + 3];
    }
}
