/*
 * Defines the Imitator stat icon, whose attack copies the attack of the latest attacker seen while
 * the card was on the board. A Harmony postfix on CombatPhaseManager.SlotAttackSlot records that
 * value after each slot attack for every living Imitator on either side, except the attacker.
 * Values go into ImitatorAttackTracker's static dictionary, which GetStatValues reads back. The
 * component registers its card on Awake and removes it on OnDestroy.
 */
using System.Collections.Generic;
using Pixelplacement;
using DiskCardGame;
using Sirenix.Utilities;
using UnityEngine;
using System.Linq;
using System.Collections;
using InscryptionAPI.Artifact;
using InscryptionAPI.Card;
using InscryptionAPI.Helpers;
using InscryptionAPI.Regions;
using InscryptionAPI.Items;
using InscryptionAPI.Ascension;
using InscryptionAPI.Encounters;
using HarmonyLib;

using GALROVIA.CardTraits;

namespace GALROVIA.Enrage;
public class Imitator : VariableStatBehaviour
{

	public static SpecialStatIcon iconType;

	public static void Init()
	{
		StatIconInfo imitator = ScriptableObject.CreateInstance<StatIconInfo>();
		imitator.rulebookName = "Imitator";
		imitator.rulebookDescription = "This creature's attack is equal to the attack of the creature that attacked most recently while it was on the board.";
		imitator.iconGraphic = TextureHelper.GetImageAsTexture("imitator.png");
		imitator.metaCategories = new(){AbilityMetaCategory.Rulebook};
		imitator.appliesToAttack = true;
		imitator.appliesToHealth = false;
		iconType = StatIconManager.Add("GALROVIA", imitator, typeof(Imitator)).Id;
	} 
	protected override SpecialStatIcon IconType
	{
		get
		{
			return iconType;
		}
	}
	/// <summary>
	/// The tracker returns -1 for a card with nothing recorded, which is shown as 0. This icon
	/// always gives 0 health.
	/// </summary>
	protected override int[] GetStatValues()
	{
		int attack = ImitatorAttackTracker.GetAttack(base.PlayableCard);

		if (attack < 0)
		{
			attack = 0;
		}

		return new int[] { attack, 0 };
	}

	private void Awake()
	{
		if (base.PlayableCard != null)
		{
			ImitatorAttackTracker.Register(base.PlayableCard);
		}
	}

	private void OnDestroy()
	{
		if (base.PlayableCard != null)
		{
			ImitatorAttackTracker.Unregister(base.PlayableCard);
		}
	}
}

[HarmonyPatch(typeof(CombatPhaseManager), nameof(CombatPhaseManager.SlotAttackSlot))]
public static class ImitatorAttackPatch
{
	private static void AddImitator(CardSlot slot, List<PlayableCard> imitators)
	{
		if (slot == null || slot.Card == null)
		{
			return;
		}

		PlayableCard card = slot.Card;

		if (!card.OnBoard || card.Dead)
		{
			return;
		}

		Imitator imitator = card.GetComponent<Imitator>();

		if (imitator == null)
		{
			return;
		}

		if (!imitators.Contains(card))
		{
			imitators.Add(card);
		}
	}

	/// <summary>
	/// A pass-through postfix. It runs the original attack coroutine to completion first, so the
	/// value recorded is the attacker's Attack after the attack resolved.
	/// </summary>
	public static IEnumerator Postfix(IEnumerator result, CardSlot attackingSlot)
	{
		while (result.MoveNext())
		{
			yield return result.Current;
		}

		// If the attacking slot is empty once the attack has finished, nothing is recorded.
		if (attackingSlot == null || attackingSlot.Card == null)
		{
			yield break;
		}

		PlayableCard attacker = attackingSlot.Card;
		int attackDamage = attacker.Attack;

		List<PlayableCard> imitators = new();

		foreach (CardSlot slot in BoardManager.Instance.GetSlots(true))
		{
			AddImitator(slot, imitators);
		}

		foreach (CardSlot slot in BoardManager.Instance.GetSlots(false))
		{
			AddImitator(slot, imitators);
		}

		// The attacker is skipped, so an Imitator never copies its own attack. For example, a
		// 2-attack card striking sets every other Imitator on the board to 2.
		foreach (PlayableCard imitator in imitators)
		{
			if (imitator == attacker)
			{
				continue;
			}

			ImitatorAttackTracker.RecordAttack(imitator, attackDamage);
		}
	}
}

public static class ImitatorAttackTracker
{
	/// <summary>
	/// Maps each card to the last attack recorded for it, with -1 meaning none yet. Entries stay
	/// until Unregister or Reset.
	/// </summary>
	private static Dictionary<PlayableCard, int> LastAttackValues = new();

	public static void Register(PlayableCard card)
	{
		if (card == null)
		{
			return;
		}

		if (LastAttackValues.ContainsKey(card))
		{
			return;
		}

		LastAttackValues.Add(card, -1);
	}

	public static int GetAttack(PlayableCard card)
	{
		if (card == null)
		{
			return -1;
		}

		if (LastAttackValues.TryGetValue(card, out int attack))
		{
			return attack;
		}

		return -1;
	}

	public static void RecordAttack(PlayableCard card, int attack)
	{
		if (card == null)
		{
			return;
		}

		if (!LastAttackValues.ContainsKey(card))
		{
			// A card not yet registered gets an entry here, so recording does not depend on Awake
			// having run Register.
			LastAttackValues.Add(card, -1);
		}

		LastAttackValues[card] = attack;
	}

	public static void Unregister(PlayableCard card)
	{
		if (card == null)
		{
			return;
		}

		LastAttackValues.Remove(card);
	}

	public static void Reset()
	{
		LastAttackValues.Clear();
	}
}
