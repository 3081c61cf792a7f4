/*
 * Creates the Greed's Sin ability's data, icon and rulebook text and registers it under the
 * GALROVIA prefix, keeping the returned FullAbility so the behaviour can report its Id.
 */
using System.Reflection;
using DiskCardGame;
using UnityEngine;
using InscryptionAPI.Card;
using InscryptionAPI.Helpers;

namespace GALROVIA.GreedSin
{
	public static class GreedSinAPI
	{
		public static AbilityManager.FullAbility ability;

		public static void Init()
		{
			AbilityInfo info = ScriptableObject.CreateInstance<AbilityInfo>();
			info.name = "Greed's Sin";
			info.rulebookName = info.name;
			info.metaCategories = new System.Collections.Generic.List<AbilityMetaCategory>
			{
				AbilityMetaCategory.Part1Rulebook,
				AbilityMetaCategory.Part1Modular
			};
			info.powerLevel = 5;
			info.opponentUsable = true;
			info.canStack = false;

			Texture tex = TextureHelper.GetImageAsTexture("ObnoLio_Sin.png", FilterMode.Point);

			// The rulebook description is set through reflection on a non-public field; if that
			// field is not found, the description stays unset.
			FieldInfo descField = typeof(AbilityInfo).GetField("rulebookDescription", BindingFlags.NonPublic | BindingFlags.Instance);
			if (descField != null)
				descField.SetValue(info, "When [creature] kills another creature, a random opposing creature gains 5 Gluttony.");

			ability = AbilityManager.Add(
				"GALROVIA",
				info,
				typeof(GreedSinBehaviour),
				tex
			);
		}
	}
}
