/*
 * Holds one shared, static record of a multi-hit attack: the card, how many hits remain and which
 * hit comes next. A combat patch starts it, advances it once per hit and clears it afterwards, and
 * a new Start overwrites any earlier record. The Harmony postfix below changes the result of an
 * InscryptionAPI method, found by name, while a flagged additional attack runs.
 */
using DiskCardGame;
using HarmonyLib;
using InscryptionAPI.Triggers;
using GALROVIA.ArmorStrike;
using UnityEngine;

namespace GALROVIA.Combat
{
	public static class AttackContext
	{
		public static PlayableCard Card;
		public static PlayableCard OriginalAttacker;
		public static CardSlot OriginalSlot;
		public static int Remaining;
		public static int AttackIndex;

		public static bool Active;
        public static int ArmorStrikeStacks;

        public static void Start(PlayableCard card, int amount, int armorStrikeStacks = 0)
        {
            Card = card;
            Remaining = amount;
            AttackIndex = 0;
            Active = true;
            OriginalAttacker = card;
            // The slot is captured now, so TryGetOriginalAttack still reports where the attack
            // began if the card later moves.
            OriginalSlot = card != null ? card.Slot : null;
            ArmorStrikeStacks = armorStrikeStacks;

            if (card != null)
                LastAttackState.Start(card, card.Slot);
            else
                LastAttackState.Clear();
        }

        public static bool Is(PlayableCard card)
		{
			return Active && Card == card;
		}

		public static bool HasRemaining()
		{
			return Active && Remaining > 0;
		}

		public static void Consume()
		{
			// Remaining stops at zero while AttackIndex always advances; after Start(card, 3) and
			// three calls, Remaining is 0 and AttackIndex is 3.
			if (Remaining > 0)
				Remaining--;

			AttackIndex++;
		}

		public static bool TryGetOriginalAttack(
			out PlayableCard attacker,
			out CardSlot slot)
		{
			attacker = OriginalAttacker;
			slot = OriginalSlot;

			return attacker != null && slot != null;
		}

        public static void Clear()
        {
            Card = null;
            OriginalAttacker = null;
            OriginalSlot = null;
            Remaining = 0;
            AttackIndex = 0;
            Active = false;
            ArmorStrikeStacks = 0;
            LastAttackState.Clear();
        }
	}

	// 额外打
	[HarmonyPatch]
	public static class CustomAttackDamagePatch
	{
		static System.Reflection.MethodBase TargetMethod()
		{
			var type = AccessTools.TypeByName("InscryptionAPI.Triggers.SlotAttackSlotPatches");

			if (type == null) return null;

			return AccessTools.Method(
				type,
				"DamageToDealThisPhase");
		}

		[HarmonyPostfix]
		static void Postfix(
			CardSlot __0,
			CardSlot __1,
			ref int __result)
		{
			if (!CustomAttackResolver.IsAdditionalAttack) return;

			if (__0 == null
				|| __1 == null)
				return;

			if (!__0.IsPlayerSlot)
				return;

			if (__1.IsPlayerSlot)
				return;

			if (__1.Card != null)
				return;

			if (TurnManager.Instance == null || TurnManager.Instance.IsPlayerTurn) return;

			// Reached only for a flagged additional attack from a player slot into an empty
			// opponent slot during the opponent's turn; there a negative result such as -2 becomes
			// 2.
			if (__result < 0)
				__result = -__result;
		}
	}
}
