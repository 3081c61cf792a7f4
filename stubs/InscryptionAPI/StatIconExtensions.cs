// Stand-in for the modding library's stat icon extensions: a stat icon's pixel-art sprite made from a texture.
using DiskCardGame;
using UnityEngine;

namespace InscryptionAPI.Card
{
    public static partial class StatIconExtensions
    {
        public static StatIconInfo SetPixelIcon(this StatIconInfo info, Texture2D texture)
        {
            info.pixelIconGraphic = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f));
            return info;
        }
    }
}
