/*
 * Registers two abilities, Puppet Fear and Denial, each built the same way: an AbilityInfo in the
 * Part1 rulebook category that the opponent cannot use, a point-filtered texture, and a rulebook
 * description written through reflection into the non-public rulebookDescription field.
 * AbilityManager.Add ties each info to its behaviour class. The returned FullAbility is kept in a
 * static field whose Id the behaviours report as their Ability, so Init must run before those
 * behaviours are queried.
 */
using System.Collections.Generic;
using System.Reflection;
using DiskCardGame;
using InscryptionAPI.Card;
using InscryptionAPI.Helpers;
using HarmonyLib;
using UnityEngine;

namespace GALROVIA.PuppetFear
{
	public static class PuppetFearAPI
	{
		public static AbilityManager.FullAbility ability;

		public static void Init()
		{
			AbilityInfo info = ScriptableObject.CreateInstance<AbilityInfo>();
			info.name = "Puppet Fear";
			info.rulebookName = "Puppet Fear";
			info.metaCategories = new List<AbilityMetaCategory> { AbilityMetaCategory.Part1Rulebook };
			info.powerLevel = 2;
			info.opponentUsable = false;

			var tex = TextureHelper.GetImageAsTexture("GalroVia_Puppet_Fear.png", FilterMode.Point);
			
			FieldInfo descriptionField = typeof(AbilityInfo).GetField(
				"rulebookDescription",
				BindingFlags.Instance | BindingFlags.NonPublic
			);

			// If the field lookup finds nothing, the ability is still registered, only without
			// description text.
			if (descriptionField != null)
			{
				descriptionField.SetValue(
					info,
					"When [creature] is on the board, adjacent allies lose 1 Power."
				);
			}

			ability = AbilityManager.Add("GALROVIA", info, typeof(PuppetFearBehaviour), tex);
		}
	}

    public static class DenialAPI
	{
		public static AbilityManager.FullAbility ability;

		public static void Init()
		{
			AbilityInfo info = ScriptableObject.CreateInstance<AbilityInfo>();
			info.name = "Denial";
			info.rulebookName = "Denial";
			// Unlike Puppet Fear, Denial is also in the modular category.
			info.metaCategories = new List<AbilityMetaCategory> { AbilityMetaCategory.Part1Rulebook, AbilityMetaCategory.Part1Modular };
			info.powerLevel = 3;
			info.opponentUsable = false;

			var tex = TextureHelper.GetImageAsTexture("GalroVia_Denial.png", FilterMode.Point);
			
			FieldInfo descriptionField = typeof(AbilityInfo).GetField(
				"rulebookDescription",
				BindingFlags.Instance | BindingFlags.NonPublic
			);

			if (descriptionField != null)
			{
				descriptionField.SetValue(
					info,
					"When [creature] is played, place a Puppet opposite it."
				);
			}

			ability = AbilityManager.Add("GALROVIA", info, typeof(DenialBehaviour), tex);
		}
	}
}
