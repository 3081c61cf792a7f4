/*
 * Registers Armor Strike in the Part 1 rulebook and modular categories, stores its Ability value,
 * and adds its Id to the progression data's learned abilities list once. ArmorStrikeBehaviour only
 * binds its Ability property to that stored value.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using DiskCardGame;
using InscryptionAPI.Card;
using InscryptionAPI;
using InscryptionAPI.Helpers;
using Pixelplacement;
using HarmonyLib;

namespace GALROVIA.ArmorStrike
{
	public static class ArmorStrikeAPI
	{
		public static AbilityManager.FullAbility ability;
		/// <summary>
		/// Filled from the info after AbilityManager.Add; ArmorStrikeBehaviour returns this field
		/// rather than ability.Id, so it only holds the registered value once Init has run.
		/// </summary>
		public static Ability ArmorStrikeAbility;
		public static void Init()
		{
			// --- Register Armor Strike ability ---
			var rawAbilityInfo = ScriptableObject.CreateInstance<AbilityInfo>();
			rawAbilityInfo.name = "Armor Strike";
			rawAbilityInfo.rulebookName = "Armor Strike";
			rawAbilityInfo.metaCategories = new List<AbilityMetaCategory> { AbilityMetaCategory.Part1Rulebook, AbilityMetaCategory.Part1Modular };
			rawAbilityInfo.powerLevel = 4;
			rawAbilityInfo.opponentUsable = false;
			rawAbilityInfo.canStack = false;
			var abilityIcon = TextureHelper.GetImageAsTexture("GalroVia_ArmorStrike.png");
			var rulebookDescField = typeof(AbilityInfo).GetField("rulebookDescription", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
			if (rulebookDescField != null)
			{
				rulebookDescField.SetValue(rawAbilityInfo, "When [creature] attacks, it attacks once more for each layer of Armor.");
			}
			ability = AbilityManager.Add(
				"GALROVIA",
				rawAbilityInfo,
				typeof(ArmorStrikeBehaviour),
				abilityIcon
			);
			ArmorStrikeAbility = rawAbilityInfo.ability;
			// The Contains check keeps repeated Init calls from adding a duplicate entry.
			if (!DiskCardGame.ProgressionData.Data.learnedAbilities.Contains(ability.Id))
			{
				DiskCardGame.ProgressionData.Data.learnedAbilities.Add(ability.Id);
			}
		}
	}
	public class ArmorStrikeBehaviour : AbilityBehaviour
	{
				public override Ability Ability => ArmorStrikeAPI.ArmorStrikeAbility;
	}
}
