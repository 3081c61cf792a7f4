/*
 * Wraps a texture loaded by TextureHelper in a full-size sprite with a centred pivot, or returns
 * null if no texture loads.
 */
using InscryptionAPI.Helpers;
using UnityEngine;

namespace GALROVIA.HiveWill
{
	public static class HiveWillAssets
	{
		public static Sprite LoadSprite(string name)
		{
			Texture2D tex =
				TextureHelper.GetImageAsTexture(name);

			if (tex == null)
				return null;

			return Sprite.Create(
				tex,
				new Rect(0, 0, tex.width, tex.height),
				new Vector2(0.5f, 0.5f)
			);
		}
	}
}
