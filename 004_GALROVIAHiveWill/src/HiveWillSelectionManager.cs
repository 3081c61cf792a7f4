/*
 * Holds a pending merge as static state. StartSelection records the material and target, sets
 * Choosing and marks the target as selected to play. Finish starts HiveWillManager.Merge on the
 * target and then resets all three fields.
 */
using DiskCardGame;
using InscryptionAPI.Card;
using System.Collections.Generic;
using UnityEngine;

namespace GALROVIA.HiveWill
{
	public static class HiveWillSelectionManager
	{
		public static PlayableCard Material;
		public static PlayableCard Target;
		public static bool Choosing;

		public static void StartSelection(
			PlayableCard material,
			PlayableCard target
		)
		{
			Material = material;
			Target = target;
			Choosing = true;

			// The target is marked only when it has an animation controller; Merge later clears
			// this with SetSelectedToPlay(false).
			if (Target != null && Target.Anim != null)
			{
				Target.Anim.SetSelectedToPlay(true);
			}
		}

		public static void Finish()
		{
			// With either card missing, Finish returns without resetting anything, so Choosing
			// stays true and the stored card remains.
			if (Material == null || Target == null)
				return;

			// The coroutine runs on the target and carries on after the fields below are cleared;
			// Merge itself releases HiveWillPatch.Merging and the selected state.
			Target.StartCoroutine(
				HiveWillManager.Merge(
					Target,
					Material
				)
			);

			Choosing = false;
			Material = null;
			Target = null;
		}

		private static bool IsHiveWillTarget(
			PlayableCard host,
			PlayableCard card
		)
		{
			string targetName = host.Info.GetExtendedProperty("GALROVIA.HiveWillTarget");
			if (string.IsNullOrEmpty(targetName))
			{
				targetName = "Squirrel";
			}

			return card.Info.name == targetName;
		}

		private static void InheritAbilities(
			PlayableCard host,
			PlayableCard material
		)
		{
			Debug.Log(
				"=== HiveWill Ability Inherit ==="
			);

			Debug.Log(
				"Material: "
				+ material.Info.name
			);

			Debug.Log(
				"TemporaryMods Count: "
				+ material.TemporaryMods.Count
			);

			HashSet<Ability> abilities =
				new HashSet<Ability>();

			foreach (
				CardModificationInfo mod
				in material.TemporaryMods
			)
			{
				if (mod.abilities == null)
					continue;

				Debug.Log(
					"Found Mod Abilities: "
					+
					string.Join(
						", ",
						mod.abilities
					)
				);

				foreach (
					Ability ability
					in mod.abilities
				)
				{
					abilities.Add(
						ability
					);
				}
			}

			abilities.Remove(
				HiveWillAPI.ability.Id
			);

			if (abilities.Count == 0)
			{
				Debug.Log(
					"No extra abilities found."
				);
				return;
			}

			CardModificationInfo temp =
				new CardModificationInfo();

			temp.fromCardMerge = true;

			temp.abilities =
				new List<Ability>(
					abilities
				);

			host.AddTemporaryMod(
				temp
			);
		}
	}
}
