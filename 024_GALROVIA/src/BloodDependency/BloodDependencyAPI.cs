/*
 * Registers Blood Dependency with a negative power level and a 3D icon, and adds a pixel icon when
 * its pixel image loads. It then stores the resulting Ability value.
 */
using HarmonyLib;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine;
using DiskCardGame;
using InscryptionAPI.Card;
using InscryptionAPI;
using InscryptionAPI.Helpers;

namespace GALROVIA.BloodDependency
{
	public static class BloodDependencyAPI
	{
		public static AbilityManager.FullAbility ability;
		/// <summary>
		/// Taken from the info after AbilityManager.Add; BloodDependencyBehaviour reads ability.Id
		/// instead.
		/// </summary>
		public static Ability BloodDependencyAbility;

		public static void Init()
		{
			var rawAbilityInfo = ScriptableObject.CreateInstance<AbilityInfo>();
			rawAbilityInfo.name = "Blood Dependency";
			rawAbilityInfo.rulebookName = "Blood Dependency";
			rawAbilityInfo.metaCategories = new List<AbilityMetaCategory> { AbilityMetaCategory.Part1Rulebook };
			// -3 is the only negative power level among the abilities registered here.
			rawAbilityInfo.powerLevel = -3;
			rawAbilityInfo.opponentUsable = false;
			rawAbilityInfo.canStack = false;
			Texture abilityTexture = TextureHelper.GetImageAsTexture("GalroVia_BloodDependency.png");
			Texture2D pixelTexture = TextureHelper.GetImageAsTexture("GalroVia_BloodDependency_px.png");
			// A missing pixel image leaves pixelIcon unset; otherwise the sprite covers the whole
			// texture with its pivot at the centre.
			if (pixelTexture != null)
			{
				rawAbilityInfo.pixelIcon = Sprite.Create(
					pixelTexture,
					new Rect(0f, 0f, (float)pixelTexture.width, (float)pixelTexture.height),
					new Vector2(0.5f, 0.5f)
				);
			}
			// If the private field is not found, no rulebook text is set.
			var rulebookDescField = typeof(AbilityInfo).GetField("rulebookDescription", BindingFlags.NonPublic | BindingFlags.Instance);
			if (rulebookDescField != null)
			{
				rulebookDescField.SetValue(rawAbilityInfo, "If [creature] has not killed another creature during its turn, it perishes at the end of that turn.");
			}
			ability = AbilityManager.Add(
				"GALROVIA",
				rawAbilityInfo,
				typeof(BloodDependencyBehaviour),
				abilityTexture
			);
			BloodDependencyAbility = rawAbilityInfo.ability;
		}
	}
}
