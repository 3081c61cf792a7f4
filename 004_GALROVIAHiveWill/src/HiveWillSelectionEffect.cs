/*
 * Keeps at most one floating hive icon. Show creates a sprite object 0.8 units above the card,
 * turned 90 degrees about x, drawn at sorting order 999 and shaking. It does nothing while an icon
 * already exists or when the sprite is missing. Hide destroys the icon and clears the reference so
 * that a later Show can build a new one.
 */
using DiskCardGame;
using InscryptionAPI.Card;
using InscryptionAPI.Helpers;
using UnityEngine;

namespace GALROVIA.HiveWill
{
	public static class HiveWillSelectionEffect
	{
		private static GameObject currentIcon;

		public static void Show(PlayableCard card)
		{
			if (card == null)
				return;

			if (currentIcon != null)
				return;

			Sprite sprite =
				HiveWillAssets
				.LoadSprite("HiveIcon.png");

			if (sprite == null)
			{
				Debug.Log("Missing HiveIcon");
				return;
			}

			currentIcon =
				new GameObject("HiveWillIcon");

			currentIcon.transform.position =
				card.transform.position
				+ new Vector3(
					0f,
					0.8f,
					0f
				);

			currentIcon.transform.rotation =
				Quaternion.Euler(
					90f,
					0f,
					0f
				);

			SpriteRenderer renderer =
				currentIcon.AddComponent<
					SpriteRenderer
				>();

			renderer.sprite =
				sprite;

			renderer.sortingOrder =
				999;

			// 左右に少し振る
			HiveWillIconShake shake =
				currentIcon.AddComponent<
					HiveWillIconShake
				>();

			shake.StartShake();
		}

		public static void Hide()
		{
			if (currentIcon != null)
			{
				Object.Destroy(
					currentIcon
				);
			}

			currentIcon = null;
		}

		public static bool IsShowing()
		{
			return currentIcon != null;
		}
	}
}
