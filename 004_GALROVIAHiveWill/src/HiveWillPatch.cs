/*
 * Harmony prefixes on BoardManager turn playing a matching card onto a Hive Will card into a
 * merge. While a hand card is choosing a slot, ChooseSlot adds the occupied slots whose Hive Will
 * host accepts that card. OnSlotSelected catches a click on such a slot, sets Merging, switches to
 * the board view and starts HiveWillManager.Merge in place of normal placement.
 */
using DiskCardGame;
using HarmonyLib;
using InscryptionAPI.Card;
using System.Collections.Generic;
using UnityEngine;

namespace GALROVIA.HiveWill
{
	[HarmonyPatch(typeof(BoardManager))]
	public static class HiveWillPatch
	{
		/// <summary>
		/// Set here and cleared when Merge finishes; while it is true, every slot selection is
		/// swallowed, so a second click cannot start another merge.
		/// </summary>
		public static bool Merging;

		[HarmonyPatch("ChooseSlot")]
		[HarmonyPrefix]
		public static void ChooseSlotPrefix(
			List<CardSlot> validSlots
		)
		{
			if (validSlots == null) return;
			PlayableCard material = Singleton<PlayerHand>.Instance.ChoosingSlotCard;

			if (material == null) return;

			foreach (CardSlot slot in Singleton<BoardManager>.Instance.PlayerSlotsCopy)
			{
				if (slot.Card == null)
					continue;

				PlayableCard host = slot.Card;

				if (!HasHiveWill(host))
					continue;

				if (!IsHiveWillTarget(
					host,
					material
				))
					continue;

				if (!validSlots.Contains(slot))
				{
					validSlots.Add(slot);
				}
			}
		}

		[HarmonyPatch("OnSlotSelected")]
		[HarmonyPrefix]
		public static bool OnSlotSelectedPrefix(
			CardSlot slot
		)
		{
			// Returning false skips the original OnSlotSelected; returning true lets normal play
			// go ahead.
			if (Merging)
				return false;

			if (slot == null)
				return true;

			if (slot.Card == null)
				return true;

			PlayableCard host = slot.Card;

			if (!HasHiveWill(host))
				return true;

			PlayableCard material = Singleton<PlayerHand>.Instance.ChoosingSlotCard;

			if (material == null)
				return true;

			if (!IsHiveWillTarget(
				host,
				material
			))
				return true;

			Merging = true;

			HiveWillSelectionPatch.HideAllHiveIcons();

			Singleton<ViewManager>.Instance.SwitchToView(
				View.Board,
				false,
				false
			);

			host.StartCoroutine(
				HiveWillManager.Merge(
					host,
					material
				)
			);

			return false;
		}

		private static bool IsHiveWillTarget(
			PlayableCard host,
			PlayableCard card
		)
		{
			// Without the extended property, the host accepts cards named Squirrel. The match is
			// on the exact card name.
			string targetName = host.Info.GetExtendedProperty("GALROVIA.HiveWillTarget");
			if (string.IsNullOrEmpty(targetName))
				targetName = "Squirrel";

			return card.Info.name == targetName;
		}

		private static bool HasHiveWill(
			PlayableCard card
		)
		{
			if (card.Info.Abilities.Contains(
				HiveWillAPI.ability.Id
			))
			{
				return true;
			}

			// Temporary mods are checked as well, so a sigil granted during combat also counts.
			foreach (CardModificationInfo mod in card.TemporaryMods)
			{
				if (mod.abilities.Contains(HiveWillAPI.ability.Id))
				{
					return true;
				}
			}

			return false;
		}
	}
}
