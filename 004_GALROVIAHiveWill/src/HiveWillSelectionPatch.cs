/*
 * On every PlayerHand update while a hand card is choosing a slot, finds the player's board cards
 * that have Hive Will and whose target name matches that card. It shows a hive icon for each and
 * hides icons for cards that no longer qualify. When no card is choosing, all icons are hidden.
 * ActiveCards records the marked cards, so each is shown only once and HideAllHiveIcons, also
 * called by the merge code, can clear them.
 */
using DiskCardGame;
using HarmonyLib;
using InscryptionAPI.Card;
using System.Collections.Generic;
using UnityEngine;

namespace GALROVIA.HiveWill
{
	[HarmonyPatch(typeof(PlayerHand))]
	public static class HiveWillSelectionPatch
	{
		/// <summary>
		/// Cards currently marked with an icon; membership decides whether ShowHiveIcon calls Show
		/// again.
		/// </summary>
		private static HashSet<PlayableCard>ActiveCards =
			new HashSet<PlayableCard>();
		
		[HarmonyPatch("ManagedUpdate")]
		[HarmonyPostfix]
		public static void UpdateCheck()
		{
			PlayerHand hand =
				Singleton<PlayerHand>.Instance;

			if (hand == null)
				return;

			if (hand.ChoosingSlotCard != null)
			{
				CheckHiveWill(
					hand.ChoosingSlotCard
				);
			}
			else
			{
				HideAllHiveIcons();
			}
		}

		private static void CheckHiveWill(
			PlayableCard material
		)
		{
			HashSet<PlayableCard> validCards =
				new HashSet<
					PlayableCard
				>();

			foreach (CardSlot slot in Singleton<BoardManager>.Instance.PlayerSlotsCopy)
			{
				if (slot.Card == null)
					continue;

				PlayableCard host = slot.Card;

				if (!HasHiveWill(host))
					continue;

				// Squirrel判定
				string targetName = host.Info.GetExtendedProperty("GALROVIA.HiveWillTarget");
				// Same default as HiveWillPatch: with no extended property the target is Squirrel,
				// matched by exact name.
				if (string.IsNullOrEmpty(targetName))
					targetName = "Squirrel";

				if (material.Info.name != targetName)
					continue;

				validCards.Add(
					host
				);

				ShowHiveIcon(
					host
				);
			}

			// Iterates over a copy because HideHiveIcon changes ActiveCards.
			foreach (
				PlayableCard card
				in new List<
					PlayableCard
				>(ActiveCards)
			)
			{
				if (!validCards.Contains(card))
				{
					HideHiveIcon(
						card
					);
				}
			}
		}

		private static void ShowHiveIcon(
			PlayableCard card
		)
		{
			if (ActiveCards.Contains(card))
				return;

			HiveWillSelectionEffect.Show(
				card
			);

			ActiveCards.Add(
				card
			);
		}

		private static void HideHiveIcon(
			PlayableCard card
		)
		{
			if (card == null)
				return;

			// Hide takes no card and removes the single icon that HiveWillSelectionEffect holds,
			// whichever card it sits on.
			HiveWillSelectionEffect.Hide();

			ActiveCards.Remove(
				card
			);
		}

		public static void HideAllHiveIcons()
		{
			foreach (
				PlayableCard card
				in new List<
					PlayableCard
				>(ActiveCards)
			)
			{
				HideHiveIcon(
					card
				);
			}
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
