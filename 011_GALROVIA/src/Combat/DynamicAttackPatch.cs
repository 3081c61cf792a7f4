/*
 * Replaces the game's per-slot attack sequence when a card should strike more than once. The hit
 * count is its opposing slots plus its banked extra attacks plus, with the armor strike ability,
 * its visible DeathShield stacks. That count goes into the shared attack context, and a custom
 * coroutine hits targets one by one until the context runs out or the card can no longer attack.
 */
using System.Collections;
using System.Collections.Generic;
using DiskCardGame;
using HarmonyLib;
using InscryptionAPI.Card;
using GALROVIA.ArmorStrike;
using UnityEngine;

namespace GALROVIA.Combat
{
	[HarmonyPatch(typeof(CombatPhaseManager),
		nameof(CombatPhaseManager.SlotAttackSequence))]
	public static class DynamicAttackPatch
	{
		[HarmonyPrefix]
		public static bool Prefix(
			CombatPhaseManager __instance,
			CardSlot slot,
			ref IEnumerator __result)
		{
			if (slot == null || slot.Card == null)
				return true;

			PlayableCard card = slot.Card;

			if (card.HasAbility(Ability.Sniper))
				return true;

			// When the context already belongs to this card, the existing count is reused instead
			// of starting over.
			if (!AttackContext.Is(card))
			{
				List<CardSlot> targets = card.GetOpposingSlots();
				int targetCount = targets != null ? targets.Count : 0;
				int extraAttacks = ExtraAttackState.TakeForAttack(card);
				int armorStrikeStacks = 0;
				bool hasArmorStrike = card.HasAbility(ArmorStrikeAPI.ArmorStrikeAbility);
				int shieldStacks = card.GetAbilityStacks(Ability.DeathShield);
				int hiddenShields = 0;

				if (card.Status != null && card.Status.hiddenAbilities != null)
				{
					foreach (Ability hidden in card.Status.hiddenAbilities)
					{
						if (hidden == Ability.DeathShield)
							hiddenShields++;
					}
				}

				if (hasArmorStrike)
				{
					// Hidden shields are left out. With three DeathShield stacks, one of them
					// hidden, two stacks count, so one target plus one extra attack gives 1 + 1 +
					// 2 = 4 hits.
					armorStrikeStacks = Mathf.Max(0, shieldStacks - hiddenShields);
					extraAttacks += armorStrikeStacks;
				}

				int attackCount = targetCount + extraAttacks;

				if (attackCount <= 1)
					return true;

				AttackContext.Start(card, attackCount, armorStrikeStacks);
			}

			__result = DynamicSequence(
				__instance,
				slot);

			return false;
		}

		static IEnumerator DynamicSequence(
			CombatPhaseManager manager,
			CardSlot slot)
		{
			PlayableCard card = slot.Card;

			ViewManager.Instance.SwitchToView(BoardManager.Instance.CombatView, false, false);
			ViewManager.Instance.Controller.LockState = ViewLockState.Locked;

			while (AttackContext.HasRemaining())
			{
				if (card == null
					|| card.Dead
					|| card.Slot == null)
					break;

				List<CardSlot> targets = card.GetOpposingSlots();

				if (targets == null || targets.Count == 0)
					break;

				// Hits past the end of the target list all land on the last target; targets [L, R]
				// with four hits go L, R, R, R.
				int index = Mathf.Min(AttackContext.AttackIndex, targets.Count - 1);
				CardSlot target = targets[index];

				if (target == null)
				{
					AttackContext.Consume();
				}
				else
				{
					yield return manager.SlotAttackSlot(card.Slot, target, targets.Count > 1 ? 0.1f : 0f);

					AttackContext.Consume();
				}
			}

			AttackContext.Clear();
			ViewManager.Instance.Controller.LockState = ViewLockState.Locked;
		}
    }
}
