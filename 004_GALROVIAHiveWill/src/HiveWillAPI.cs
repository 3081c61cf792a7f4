/*
 * Builds the Hive Will sigil's info, icons and rulebook text and registers it with the Inscryption
 * API, storing the returned entry in a static field. The behaviour class, patches and merge code
 * all read its Id from there, so Init must run before any of them.
 */
using DiskCardGame;
using InscryptionAPI.Card;
using InscryptionAPI.Helpers;
using System.Reflection;
using UnityEngine;
using System.Collections.Generic;

namespace GALROVIA.HiveWill
{
	public static class HiveWillAPI
	{
		/// <summary>
		/// Set only by Init and null until then, so reading ability.Id any earlier throws.
		/// </summary>
		public static AbilityManager.FullAbility ability;

		public static void Init()
		{
			AbilityInfo info = ScriptableObject.CreateInstance<AbilityInfo>();
			info.name = "HiveWill";
			info.rulebookName = "Hive Will";
			info.metaCategories = new List<AbilityMetaCategory>
			{
				AbilityMetaCategory.Part1Rulebook
			};

			Texture2D iconTexture =
				TextureHelper.GetImageAsTexture("DalsaDex_Will.png");

			Texture2D pixel =
				TextureHelper.GetImageAsTexture("DalsaDex_Will_px.png");

			info.pixelIcon = Sprite.Create(
				pixel,
				new Rect(0, 0, pixel.width, pixel.height),
				new Vector2(0.5f, 0.5f)
			);

			// rulebookDescription は internal FieldInfo になっているため
			// 通常の属性代入ではなくリフレクションで設定します
			FieldInfo rulebookDescriptionField = typeof(AbilityInfo)
				.GetField("rulebookDescription", BindingFlags.Instance | BindingFlags.NonPublic);
			if (rulebookDescriptionField != null)
			{
				rulebookDescriptionField.SetValue(info, "When a specific card is played on [creature], they fuse with each other.");
			}

			info.opponentUsable = false;
			info.powerLevel = 0;

			// Ties the info, behaviour type and icon together under the GALROVIA prefix; every
			// HasHiveWill check compares against the Id of this entry.
			ability = AbilityManager.Add(
				"GALROVIA",
				info,
				typeof(HiveWillBehaviour),
				iconTexture
			);

			Debug.Log("HiveWill registered ID=" + ability.Id);
		}
	}
}
