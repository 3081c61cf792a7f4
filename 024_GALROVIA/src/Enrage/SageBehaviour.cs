/*
 * Defines the Sage stat icon, whose attack equals the number of sigils counted across every
 * occupied slot on both sides of the board, including its own card. GetStatValues sums
 * GetSigilCount over the player's and the opponent's slots and returns the total as attack, with 0
 * health.
 */
using Pixelplacement;
using DiskCardGame;
using Sirenix.Utilities;
using UnityEngine;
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
public class SageBehaviour : VariableStatBehaviour
{

	public static SpecialStatIcon iconType;

	public static void Init()
	{
		StatIconInfo sage = ScriptableObject.CreateInstance<StatIconInfo>();
		sage.rulebookName = "Sage";
		sage.rulebookDescription = "This creature's Power is equal to the number of sigils on all creatures on the board.";
		sage.iconGraphic = TextureHelper.GetImageAsTexture("sage.png");
		sage.metaCategories = new(){AbilityMetaCategory.Rulebook};
		sage.appliesToAttack = true;
		sage.appliesToHealth = false;
		iconType = StatIconManager.Add("GALROVIA", sage, typeof(SageBehaviour)).Id;
	} 
	protected override SpecialStatIcon IconType
	{
		get
		{
			return iconType;
		}
	}
	protected override int[] GetStatValues()
	{
		int totalSigils = 0;

		foreach (CardSlot slot in BoardManager.Instance.GetSlots(true))
		{
			if (slot.Card != null)
			{
				totalSigils += GetSigilCount(slot.Card);
			}
		}

		foreach (CardSlot slot in BoardManager.Instance.GetSlots(false))
		{
			if (slot.Card != null)
			{
				totalSigils += GetSigilCount(slot.Card);
			}
		}

		return new int[] { totalSigils, 0 };
	}

	/// <summary>
	/// Counts the abilities on the card's info plus those added by each temporary modification. For
	/// example, 2 printed sigils and one temporary mod granting 1 give 3. A repeated ability from
	/// separate sources is counted each time.
	/// </summary>
	private int GetSigilCount(PlayableCard card)
	{
		if (card == null)
		{
			return 0;
		}

		int sigilCount = 0;

		if (card.Info != null && card.Info.Abilities != null)
		{
			sigilCount += card.Info.Abilities.Count;
		}

		if (card.TemporaryMods != null)
		{
			foreach (CardModificationInfo mod in card.TemporaryMods)
			{
				if (mod is not null && mod.abilities != null)
				{
					sigilCount += mod.abilities.Count;
				}
			}
		}

		return sigilCount;
	}
}
