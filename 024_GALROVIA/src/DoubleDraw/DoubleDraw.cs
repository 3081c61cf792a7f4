/*
 * Adds a sigil that draws one more card from the deck when its carrier is drawn, with special
 * handling for the opening hand. Two static fields link the behaviour to a Harmony patch on
 * CardDrawPiles3D.DrawOpeningHand. The prefix sets IsOpeningHandDrawing, so OnDrawn only counts
 * PendingExtraDraws. The wrapped opening-hand coroutine performs the counted draws once the
 * original has finished.
 */
using System;
using System.Collections;
using HarmonyLib;
using DiskCardGame;
using InscryptionAPI.Card;
using System.Collections.Generic;
using UnityEngine;
using InscryptionAPI.Helpers;
using System.Reflection;

namespace GALROVIA.DoubleDraw;

public static class DoubleDrawAPI
{
	public static AbilityManager.FullAbility ability;
	public static Ability DoubleDrawAbility;

	public static void Init()
	{
		AbilityInfo doubleDrawInfo = ScriptableObject.CreateInstance<AbilityInfo>();
		doubleDrawInfo.name = "Double Draw";
		doubleDrawInfo.rulebookName = "Double Draw";
		doubleDrawInfo.metaCategories = new() { AbilityMetaCategory.Rulebook, AbilityMetaCategory.Part3Rulebook };
		doubleDrawInfo.powerLevel = 2;
		doubleDrawInfo.opponentUsable = false;
		doubleDrawInfo.canStack = false;

		Texture doubleDrawIcon = TextureHelper.GetImageAsTexture("GalroVia_DoubleDraw.png");

		var rulebookDescriptionField = typeof(AbilityInfo).GetField("rulebookDescription", BindingFlags.Instance | BindingFlags.NonPublic);
		if (rulebookDescriptionField != null)
		{
			rulebookDescriptionField.SetValue(doubleDrawInfo, "When [creature] is drawn, draw an additional card.");
		}

		ability = AbilityManager.Add("GALROVIA", doubleDrawInfo, typeof(DoubleDrawBehaviour), doubleDrawIcon);
		DoubleDrawAbility = doubleDrawInfo.ability;

		// Marks the ability as learned in progression data, adding it only if absent so repeated
		// Init calls leave a single entry.
		if (!ProgressionData.Data.learnedAbilities.Contains(ability.Id))
		{
			ProgressionData.Data.learnedAbilities.Add(ability.Id);
		}
	}
}

public class DoubleDrawBehaviour : AbilityBehaviour
{
	public override Ability Ability => DoubleDrawAPI.ability.Id;

	public static bool IsOpeningHandDrawing = false;
	public static int PendingExtraDraws = 0;

	public override bool RespondsToDrawn() => true;

	public override IEnumerator OnDrawn()
	{
		yield return base.PreSuccessfulTriggerSequence();

		if (Card == null)
		{
			yield break;
		}

		// During the opening hand the draw is counted instead of made, so it happens after the
		// opening-hand coroutine ends.
		if (IsOpeningHandDrawing)
		{
			PendingExtraDraws++;
			yield break;
		}

		yield return DrawOneExtraCard();
	}

	/// <summary>
	/// Ends without drawing when the piles or deck are missing or the deck is empty, so deferred
	/// draws beyond the deck size draw nothing.
	/// </summary>
	public static IEnumerator DrawOneExtraCard()
	{
		var piles = CardDrawPiles3D.Instance;

		if (piles == null)
		{
			yield break;
		}

		if (piles.Deck == null)
		{
			yield break;
		}

		if (piles.Deck.CardsInDeck <= 0)
		{
			yield break;
		}

		if (piles.Pile != null)
		{
			piles.Pile.Draw();
		}

		yield return piles.DrawCardFromDeck(null, null);
	}

	public static void ClearPending()
	{
		PendingExtraDraws = 0;
	}
}

[HarmonyPatch(typeof(CardDrawPiles3D), nameof(CardDrawPiles3D.DrawOpeningHand))]
public static class DoubleDrawOpeningHandPatch
{
	[HarmonyPrefix]
	public static void Prefix()
	{
		DoubleDrawBehaviour.ClearPending();
		DoubleDrawBehaviour.IsOpeningHandDrawing = true;
	}

	[HarmonyPostfix]
	public static void Postfix(ref IEnumerator __result)
	{
		if (__result == null)
		{
			DoubleDrawBehaviour.IsOpeningHandDrawing = false;
			return;
		}

		// The coroutine is replaced rather than run here, because the flag must stay set until the
		// original finishes. A null result clears the flag at once.
		__result = WrapOpeningHand(__result);
	}

	private static IEnumerator WrapOpeningHand(IEnumerator original)
	{
		while (true)
		{
			bool hasNext;

			try
			{
				hasNext = original.MoveNext();
			}
			catch
			{
				// Clears the flag before rethrowing, so a failed opening hand does not leave later
				// draws deferred.
				DoubleDrawBehaviour.IsOpeningHandDrawing = false;
				throw;
			}

			if (!hasNext)
			{
				break;
			}

			yield return original.Current;
		}

		DoubleDrawBehaviour.IsOpeningHandDrawing = false;

		// Read and zeroed before drawing. For example, two Double Draw cards in the opening hand
		// give extraDraws 2 and two extra draws.
		int extraDraws = DoubleDrawBehaviour.PendingExtraDraws;
		DoubleDrawBehaviour.PendingExtraDraws = 0;

		for (int i = 0; i < extraDraws; i++)
		{
			yield return DoubleDrawBehaviour.DrawOneExtraCard();
		}
	}
}
