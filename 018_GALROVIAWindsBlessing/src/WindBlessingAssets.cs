/*
 * Turns a named image into a sprite covering the whole texture with a centred pivot, logging and
 * returning null when the texture is missing.
 */
using UnityEngine;
using InscryptionAPI.Helpers;

namespace GALROVIA.WindsBlessing;

public static class WindBlessingAssets
{
    public static Sprite LoadSprite(string name)
    {
        Texture2D tex = TextureHelper.GetImageAsTexture(name);

        if (tex == null)
        {
            Debug.Log("Missing artwork: " + name);
            return null;
        }

        return Sprite.Create(
            tex,
            new Rect(0, 0, tex.width, tex.height),
            new Vector2(0.5f, 0.5f)
        );
    }
}
