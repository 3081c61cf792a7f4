/*
 * Performs a Hive Will merge as a coroutine. The material's current attack and health become a
 * temporary stat mod on the host, and merge-granted sigils may be copied over. The material then
 * leaves the hand and is deactivated, and the host animates and renders again. The finally block
 * runs after the dialogue step: it hides the icons, unselects the host, clears
 * HiveWillPatch.Merging and returns to the default view.
 */
using DiskCardGame;
using InscryptionAPI.Card;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace GALROVIA.HiveWill
{
	public static class HiveWillManager
	{
		public static IEnumerator Merge(
			PlayableCard host,
			PlayableCard material
		)
		{
			// Merging has to be cleared here too, because the OnSlotSelected prefix swallows every
			// slot click while it is set.
			if (host == null || material == null)
			{
				HiveWillPatch.Merging = false;
				yield break;
			}

			CardModificationInfo statMod = new CardModificationInfo();
			// Example: merging a 1/1 material into a 2/3 host adds +1/+1, which gives 3/4.
			statMod.attackAdjustment = material.Attack;
			statMod.healthAdjustment = material.Health;
			statMod.fromCardMerge = true;

			host.AddTemporaryMod(statMod);

			if (ShouldInherit(host))
			{
				InheritAbilities(host, material);
			}

			Singleton<PlayerHand>.Instance.RemoveCardFromHand(
				material
			);

			material.gameObject.SetActive(false);

			yield return new WaitForSeconds(0.2f);

			host.Anim.PlayTransformAnimation();

			yield return new WaitForSeconds(0.8f);

			host.RenderCard();

			try
			{
				yield return Dialogue.SigilDialogueAPI.ShowFirstTime(
					"HiveWill",
					"She shall lead her swarm to victory.",
					host
				);
			}
			finally
			{
				HiveWillSelectionPatch.HideAllHiveIcons();

				host.Anim.SetSelectedToPlay(false);
				HiveWillPatch.Merging = false;

				Singleton<ViewManager>.Instance.SwitchToView(
					View.Default,
					false,
					false
				);
			}
		}

		private static bool ShouldInherit(PlayableCard host)
		{
			// Inheritance stays on unless the host's card info sets this extended property to
			// exactly "false".
			string value = host.Info.GetExtendedProperty("GALROVIA.HiveWillInherit");
			if (value == "false")
				return false;

			return true;
		}

		private static void InheritAbilities(
			PlayableCard host,
			PlayableCard material
		)
		{
			List<Ability> abilities = new List<Ability>();

			foreach (CardModificationInfo mod in material.Info.Mods)
			{
				if (mod.abilities == null)
					continue;

				// 合成で付与された能力のみを継承する
				if (!mod.fromCardMerge)
					continue;

				foreach (Ability ability in mod.abilities)
				{
					if (host.HasAbility(ability))
						continue;

					if (abilities.Contains(ability))
						continue;

					abilities.Add(ability);
				}
			}

			if (abilities.Count == 0)
				return;

			CardModificationInfo tempMod =
				new CardModificationInfo();

			tempMod.abilities =
				new List<Ability>(abilities);

			tempMod.fromCardMerge = true;

			tempMod.singletonId =
				"GALROVIA_HIVEWILL";

			Debug.Log(
				"HiveWill Add Temporary Mod: "
				+ host.Info.name
				+ " ID="
				+ tempMod.singletonId
				+
				" Abilities="
				+ string.Join(
					",",
					abilities
				)
			);

			host.AddTemporaryMod(
				tempMod
			);

			// A second copy goes into host.Info.Mods so the sigils show on the card. The card is
			// registered below so that HiveWillTemporaryManager.Clear can remove this copy by its
			// singletonId when combat ends.
			CardModificationInfo displayMod =
				new CardModificationInfo();

			displayMod.abilities =
				new List<Ability>(abilities);

			displayMod.fromCardMerge = true;

			displayMod.singletonId =
				"GALROVIA_HIVEWILL";

			host.Info.Mods.Add(
				displayMod
			);

			Debug.Log(
				"HiveWill Add Display Mod: "
				+ host.Info.name
				+ " ID="
				+ displayMod.singletonId
			);

			HiveWillTemporaryManager.Register(
				host
			);

			host.OnStatsChanged();

			host.RenderCard();
		}
	}
}
