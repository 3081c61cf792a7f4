/*
 * Creates the Ants Fall ability info, fills in its rulebook fields, power level and icon, then
 * registers it under the "GALROVIA" prefix.
 */
using HarmonyLib;
using System.Collections.Generic;
using System.Reflection;
using InscryptionAPI.Card;
using InscryptionAPI;
using InscryptionAPI.Helpers;
using UnityEngine;
using DiskCardGame;

namespace GALROVIA.AntsFall
{
	/// <summary>
	/// Registers Ants Fall with AntsFallBehaviour. The icon comes from GalroVia_AntsFall.png.
	/// </summary>
	public static class AntsFallAPI
	{
		/// <summary>
		/// Holds the registration result and stays null until Init has run, so anything that reads
		/// ability.Id needs Init to be called first.
		/// </summary>
		public static AbilityManager.FullAbility ability;
		public static void Init()
		{
			var rawAbilityInfo = ScriptableObject.CreateInstance<AbilityInfo>();
			rawAbilityInfo.name = "Ants Fall";
			rawAbilityInfo.rulebookName = "Ants Fall";
			rawAbilityInfo.metaCategories = new List<AbilityMetaCategory> { AbilityMetaCategory.Part1Rulebook };
			rawAbilityInfo.powerLevel = 3;
			rawAbilityInfo.opponentUsable = false;
			rawAbilityInfo.canStack = false;
			var abilityIcon = TextureHelper.GetImageAsTexture("GalroVia_AntsFall.png");
			// rulebookDescription is not public, so it is set by reflection; if the lookup returns
			// null, the text is left unset.
			var rulebookDescField = typeof(AbilityInfo).GetField("rulebookDescription", BindingFlags.NonPublic | BindingFlags.Instance);
			if (rulebookDescField != null)
			{
				rulebookDescField.SetValue(rawAbilityInfo, "At the end of the turn, [creature] places an Ant in a random empty space on its side. If there is no empty space, add the Ant to its owner's hand instead.");
			}
			ability = AbilityManager.Add(
				"GALROVIA",
				rawAbilityInfo,
				typeof(AntsFallBehaviour),
				abilityIcon
			);
		}
	}
}
