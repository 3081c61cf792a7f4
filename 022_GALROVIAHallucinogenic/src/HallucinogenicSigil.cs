/*
 * Registers a card ability and redirects attacks aimed at cards that carry it. At plugin load,
 * Awake applies the Harmony patches and then registers the ability, storing the result in a static
 * field. A postfix on the attacker's opposing-slot lookup scans that list. At the first slot whose
 * card has the ability, it replaces the whole list with one slot drawn from the rest of the board.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using BepInEx;
using DiskCardGame;
using HarmonyLib;
using InscryptionAPI.Card;
using InscryptionAPI.Helpers;
using UnityEngine;

namespace GALROVIA.Hallucinogenic
{
	public static class HallucinogenicAPI
	{
		public static AbilityManager.FullAbility ability;

		public static void Init()
		{
			AbilityInfo info = ScriptableObject.CreateInstance<AbilityInfo>();
			info.name = "Hallucinogenic";
			info.rulebookName = "Hallucinogenic";
			info.metaCategories = new List<AbilityMetaCategory>
			{
				AbilityMetaCategory.Part1Rulebook
			};
			info.powerLevel = 5;
			info.opponentUsable = false;

			Texture texture = TextureHelper.GetImageAsTexture("GalroVia_Hallucinogenic.png", FilterMode.Point);

			// The description is written by reflection into a non-public field; if the field is
			// not found, it stays unset without any error.
			FieldInfo field = typeof(AbilityInfo).GetField("rulebookDescription", BindingFlags.Instance | BindingFlags.NonPublic);
			if (field != null)
			{
				field.SetValue(info, "When [creature] is about to be attacked, the attacker's target is randomized.");
			}

			ability = AbilityManager.Add(
				"GALROVIA",
				info,
				typeof(HallucinogenicBehaviour),
				texture);
		}
	}

	public class HallucinogenicBehaviour : AbilityBehaviour
	{
		public override Ability Ability => HallucinogenicAPI.ability.Id;
	}

	[HarmonyPatch(typeof(PlayableCard), "GetOpposingSlots")]
	public static class HallucinogenicPatch
	{
		/// <summary>
		/// Shared by all calls and never reset, so repeated redirects under the same save seed
		/// still get different seeds.
		/// </summary>
		private static int randomCounter = 0;

		[HarmonyPostfix]
		public static void Postfix(PlayableCard __instance, ref List<CardSlot> __result)
		{
			if (__instance == null || __instance.Slot == null || __result == null || __result.Count == 0)
				return;

			foreach (CardSlot opposingSlot in __result)
			{
				if (opposingSlot == null || opposingSlot.Card == null)
					continue;

				// Patches are applied before Init runs, so this null check skips redirection until
				// the ability is registered.
				if (HallucinogenicAPI.ability != null && opposingSlot.Card.HasAbility(HallucinogenicAPI.ability.Id))
				{
					List<CardSlot> randomTargets = GetRandomTargets(__instance, opposingSlot);
					if (randomTargets.Count > 0)
					{
						int seed = SaveManager.SaveFile.GetCurrentRandomSeed();
						// For example, seed 10 with counter 2 gives 10*31+2 = 312, and the counter
						// becomes 3.
						seed = seed * 31 + (randomCounter++);
						float randomValue = DiskCardGame.SeededRandom.Value(seed);
						// For example, a value of 0.7 with 5 targets floors 3.5 to index 3; the
						// clamp keeps a value of 1.0 in range.
						int index = Mathf.FloorToInt(randomValue * randomTargets.Count);
						index = Mathf.Clamp(index, 0, randomTargets.Count - 1);
						// The whole result becomes one slot, so an attacker with several targets
						// strikes only this one, and the loop stops here.
						__result = new List<CardSlot> { randomTargets[index] };
						return;
					}
				}
			}
		}

		private static List<CardSlot> GetRandomTargets(PlayableCard attacker, CardSlot hallucinogenicSlot)
		{
			List<CardSlot> targets = new List<CardSlot>();

			BoardManager boardManager = Singleton<BoardManager>.Instance;
			if (boardManager == null) return targets;

			List<CardSlot> allSlots = new List<CardSlot>();
			allSlots.AddRange(boardManager.PlayerSlotsCopy);
			allSlots.AddRange(boardManager.OpponentSlotsCopy);

			foreach (CardSlot slot in allSlots)
			{
				if (slot == null)
					continue;

				// Candidates include empty slots and slots on the attacker's own side.
				if (attacker.Slot == slot)
				{
					continue;
				}

				if (hallucinogenicSlot == slot)
				{
					continue;
				}

				targets.Add(slot);
			}

			return targets;
		}
	}

	[BepInPlugin(GUID, NAME, VERSION)]
	public class Plugin : BaseUnityPlugin
	{
		public const string GUID = "GALROVIA.Hallucinogenic";
		public const string NAME = "GALROVIA Hallucinogenic";
		public const string VERSION = "1.0.0";

		private void Awake()
		{
			var harmony = new Harmony(GUID);
			harmony.PatchAll();
			HallucinogenicAPI.Init();
		}
	}
}
