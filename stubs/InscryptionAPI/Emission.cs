// Stand-in for the modding library's emission sprites: the glow sprite registered for a portrait sprite.
using System.Collections.Generic;
using UnityEngine;

namespace InscryptionAPI.Helpers
{
    public static partial class TextureHelper
    {
        public static readonly Dictionary<Sprite, Sprite> EmissionForSprite = new Dictionary<Sprite, Sprite>();

        public static void RegisterEmissionForSprite(Sprite regularSprite, Sprite emissionSprite) => EmissionForSprite[regularSprite] = emissionSprite;
    }
}
