/*
 * Lets a card with the opportunist strike ability hit each target it qualifies for a second time.
 * A GetOpposingSlots patch records the base targets early and, after other patches run, inserts a
 * repeat hit after each qualifying target and saves the resulting event list for that card. A
 * sequence patch clears that list before and after each attack sequence. A SlotAttackSlot patch
 * uses up one event per hit and turns a strike into a failed one when the target holds a live card
 * this attacker cannot hit directly.
 */
using System.Collections.Generic;
using DiskCardGame;

namespace GALROVIA.OpportunistStrike
{
	[HarmonyLib.HarmonyPatch(typeof(PlayableCard), nameof(PlayableCard.GetOpposingSlots))]
	public static class AttackReplicationTargetsPatch
	{
		/// <summary>
		/// Priority 800 runs this prefix ahead of lower-priority prefixes, so __state holds the
		/// targets before they change them.
		/// </summary>
		[HarmonyLib.HarmonyPrefix]
		[HarmonyLib.HarmonyPriority(800)]
		public static void Prefix(PlayableCard __instance, out List<CardSlot> __state)
		{
			__state = null;

			if (__instance == null || !__instance.OnBoard || __instance.Slot == null)
				return;

			__state = GetInitialTargets(__instance);
		}

		private static List<CardSlot> GetInitialTargets(PlayableCard card)
		{
			List<CardSlot> targets = new List<CardSlot>();

			if (card == null || card.Slot == null)
				return targets;

			if (card.HasAbility(Ability.AllStrike))
			{
				List<CardSlot> candidates = card.OpponentCard
					? BoardManager.Instance.PlayerSlotsCopy
					: BoardManager.Instance.OpponentSlotsCopy;

				// With AllStrike, if any opposing card cannot be attacked directly, every such
				// slot becomes a target; otherwise only the first slot in the copied list does.
				bool hasAnimalBlocker = candidates.Exists(
					x => x.Card != null && !card.CanAttackDirectly(x));

				if (hasAnimalBlocker)
				{
					foreach (CardSlot candidate in candidates)
					{
						if (candidate.Card != null && !card.CanAttackDirectly(candidate))
							targets.Add(candidate);
					}
				}
				else if (candidates.Count > 0)
				{
					targets.Add(candidates[0]);
				}
			}
			else
			{
				targets.Add(card.Slot.opposingSlot);
			}

			// SplitStrike removes the slot straight ahead, and the remaining targets are then
			// sorted by slot index.
			if (card.HasAbility(Ability.SplitStrike))
				targets.Remove(card.Slot.opposingSlot);

			targets.Sort((a, b) => a.Index - b.Index);
			return targets;
		}

		/// <summary>
		/// Priority 0 lets this postfix run after higher-priority postfixes, so __result holds
		/// their final target list.
		/// </summary>
		[HarmonyLib.HarmonyPostfix]
		[HarmonyLib.HarmonyPriority(0)]
		public static void Postfix(
			PlayableCard __instance,
			ref List<CardSlot> __result,
			List<CardSlot> __state)
		{
			if (__instance == null || __result == null || !__instance.OnBoard
				|| __instance.Slot == null || __state == null)
				return;

			bool hasPig = OpportunistStrikeAPI.ability != null
				&& __instance.HasAbility(OpportunistStrikeAPI.ability.Id);
			// 028's own GetOpposingSlots patch already repeats a Wolf and Warg card's strikes; repeating them here too
			// struck twice more (Double Strike five times).
			bool hasWolf = false;

			if (!hasPig && !hasWolf)
				return;

			// Base targets are counted as a multiset, and each match in the result uses up one
			// count. Example: base {A} and result {A, A} give wolfEligible false, then true.
			Dictionary<CardSlot, int> initialCounts = new Dictionary<CardSlot, int>();

			foreach (CardSlot slot in __state)
			{
				if (slot == null)
					continue;

				if (!initialCounts.ContainsKey(slot))
					initialCounts[slot] = 0;

				initialCounts[slot]++;
			}

			List<AttackReplicationEvent> normalEvents = new List<AttackReplicationEvent>();

			foreach (CardSlot slot in __result)
			{
				if (slot == null)
					continue;

				bool wolfEligible = true;

				if (initialCounts.TryGetValue(slot, out int count) && count > 0)
				{
					initialCounts[slot] = count - 1;
					wolfEligible = false;
				}

				normalEvents.Add(new AttackReplicationEvent(
					slot,
					false,
					false,
					wolfEligible));
			}

			List<AttackReplicationEvent> firstRoundEvents = new List<AttackReplicationEvent>();
			HashSet<AttackReplicationEvent> copiedEvents = new HashSet<AttackReplicationEvent>();

			foreach (AttackReplicationEvent originalEvent in normalEvents)
			{
				firstRoundEvents.Add(originalEvent);

				// A copy is inserted right after the hit it repeats. Result [A, B], with A empty
				// and B holding a card the attacker cannot hit directly, becomes [A, A, B].
				if (!hasPig || !CanPigCopy(__instance, originalEvent.Target))
					continue;

				copiedEvents.Add(originalEvent);
				firstRoundEvents.Add(new AttackReplicationEvent(
					originalEvent.Target,
					true,
					false,
					true));
			}

			List<AttackReplicationEvent> wolfEvents = new List<AttackReplicationEvent>();

			// Each wolf-eligible event gets one more hit, plus a further opportunist copy when the
			// event is not itself a copy and was not already copied.
			if (hasWolf)
			{
				foreach (AttackReplicationEvent eligibleEvent in firstRoundEvents)
				{
					if (!eligibleEvent.WolfEligible)
						continue;

					wolfEvents.Add(new AttackReplicationEvent(
						eligibleEvent.Target,
						eligibleEvent.PigCopied,
						true,
						false));

					if (hasPig && !eligibleEvent.PigCopied
						&& !copiedEvents.Contains(eligibleEvent)
						&& CanPigCopy(__instance, eligibleEvent.Target))
					{
						wolfEvents.Add(new AttackReplicationEvent(
							eligibleEvent.Target,
							true,
							true,
							false));
					}
				}
			}

			List<AttackReplicationEvent> allEvents = new List<AttackReplicationEvent>();
			allEvents.AddRange(firstRoundEvents);
			allEvents.AddRange(wolfEvents);

			// The list is refilled in place, so callers holding the returned list see the new
			// targets, and the events are stored for the SlotAttackSlot prefix.
			__result.Clear();

			foreach (AttackReplicationEvent entry in allEvents)
				__result.Add(entry.Target);

			AttackReplicationState.Set(__instance, allEvents);
		}

		private static bool CanPigCopy(PlayableCard attacker, CardSlot target)
		{
			if (attacker == null || target == null)
				return false;

			// Empty or dead targets always qualify; a live card qualifies only when the attacker
			// can attack it directly.
			if (target.Card == null || target.Card.Dead)
				return true;

			return attacker.CanAttackDirectly(target);
		}

		private static bool HasWolf(PlayableCard card)
		{
			if (card == null || card.Info == null
				|| GALROVIA.WolfJackal.WolfAndJackalAPI.ability == null)
				return false;

			return card.HasAbility(
				GALROVIA.WolfJackal.WolfAndJackalAPI.ability.Id);
		}
	}

	[HarmonyLib.HarmonyPatch(typeof(CombatPhaseManager), nameof(CombatPhaseManager.SlotAttackSequence))]
	public static class AttackReplicationSequencePatch
	{
		[HarmonyLib.HarmonyPrefix]
		public static void Prefix(CardSlot slot)
		{
			// Clearing before the sequence drops events left over from an earlier call for the
			// same card.
			if (slot != null && slot.Card != null)
				AttackReplicationState.Clear(slot.Card);
		}

		[HarmonyLib.HarmonyPostfix]
		public static void Postfix(CardSlot slot, ref System.Collections.IEnumerator __result)
		{
			if (slot == null || slot.Card == null || __result == null)
				return;

			// The postfix wraps whatever enumerator the method returns, including the one
			// DynamicAttackPatch substitutes, so the events are cleared when the wrapped sequence
			// finishes or is disposed.
			__result = CleanupSequence(__result, slot.Card);
		}

		private static System.Collections.IEnumerator CleanupSequence(
			System.Collections.IEnumerator original,
			PlayableCard attacker)
		{
			try
			{
				while (original.MoveNext())
					yield return original.Current;
			}
			finally
			{
				AttackReplicationState.Clear(attacker);
			}
		}
	}

	[HarmonyLib.HarmonyPatch(typeof(CombatPhaseManager), nameof(CombatPhaseManager.SlotAttackSlot))]
	public static class OpportunistStrikePatch
	{
		[HarmonyLib.HarmonyPrefix]
		public static bool Prefix(
			CardSlot attackingSlot,
			CardSlot opposingSlot,
			float waitAfter,
			ref System.Collections.IEnumerator __result)
		{
			if (attackingSlot == null || opposingSlot == null
				|| attackingSlot.Card == null)
				return true;

			PlayableCard sourceCard = attackingSlot.Card;

			if (OpportunistStrikeAPI.ability == null
				|| !sourceCard.HasAbility(OpportunistStrikeAPI.ability.Id))
				return true;

			// Each hit uses up one recorded event for this target before the block check runs.
			AttackReplicationState.TryConsume(
				sourceCard,
				opposingSlot,
				out AttackReplicationEvent replicationEvent);

			// A live card this attacker cannot attack directly makes the strike fail with a
			// negation effect and skips the original attack; any other target runs normally.
			if (opposingSlot.Card != null && !opposingSlot.Card.Dead
				&& !sourceCard.CanAttackDirectly(opposingSlot))
			{
				__result = FailedAttack(sourceCard);
				return false;
			}

			return true;
		}

		private static System.Collections.IEnumerator FailedAttack(PlayableCard attacker)
		{
			if (attacker != null && attacker.Anim != null)
				attacker.Anim.StrongNegationEffect();

			yield break;
		}
	}
}
