/*
 * Registers the Puppet Rejection ability and keeps its FullAbility in a static field, whose Id
 * PuppetRejectionBehaviour reports and PuppetRejectionPatch checks. The rulebook description is
 * set by reflection on the non-public rulebookDescription field and is skipped if that field is
 * not found.
 */
using DiskCardGame;
using InscryptionAPI.Card;
using InscryptionAPI.Helpers;
using System.Collections.Generic;
using UnityEngine;
using System.Reflection;

namespace GALROVIA.PuppetFear
{
	public static class PuppetRejectionAPI
	{
		public static AbilityManager.FullAbility ability;

		public static void Init()
		{
			AbilityInfo info = ScriptableObject.CreateInstance<AbilityInfo>();
			info.name = "Puppet Rejection";
			info.rulebookName = "Puppet Rejection";
			info.metaCategories = new List<AbilityMetaCategory> { AbilityMetaCategory.Part1Rulebook };
			info.powerLevel = 2;
			info.opponentUsable = false;

			var tex = TextureHelper.GetImageAsTexture("GalroVia_Puppet_Rejection.png", FilterMode.Point);
			
			FieldInfo descriptionField = typeof(AbilityInfo).GetField(
				"rulebookDescription",
				BindingFlags.Instance | BindingFlags.NonPublic
			);

			if (descriptionField != null)
			{
				descriptionField.SetValue(
					info,
					"When [creature] has this sigil, it does not attack its Puppeteer."
				);
			}

			// Init must run before the attack patch reads ability.Id.
			ability = AbilityManager.Add("GALROVIA", info, typeof(PuppetRejectionBehaviour), tex);
		}
	}
}
