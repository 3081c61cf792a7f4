/*
 * Registers a sigil that makes its carrier take 1 damage at each upkeep of its own side, and
 * supplies the behaviour that applies it. DecayAPI.Init builds the AbilityInfo, sets its
 * non-public rulebook description by reflection, and stores the registered ability. DecayBehaviour
 * reports that ability's Id as its Ability, so Init must run before the behaviour is used.
 */
using System.Collections.Generic;
using Pixelplacement;
using DiskCardGame;
using Sirenix.Utilities;
using UnityEngine;
using System.Collections;
using InscryptionAPI.Artifact;
using System.Reflection;
using InscryptionAPI.Card;
using InscryptionAPI.Helpers;
using InscryptionAPI.Regions;
using InscryptionAPI.Items;
using InscryptionAPI.Ascension;
using InscryptionAPI.Encounters;

namespace GALROVIA.Decay;

public static class DecayAPI
{
	public static AbilityManager.FullAbility ability;
	public static Ability DecayAbility;

	public static void Init()
	{
		AbilityInfo decayInfo = ScriptableObject.CreateInstance<AbilityInfo>();
		decayInfo.name = "Decay";
		decayInfo.rulebookName = "Decay";
		decayInfo.metaCategories = new(){AbilityMetaCategory.Rulebook};
		decayInfo.powerLevel = -1;
		decayInfo.opponentUsable = false;
		decayInfo.canStack = false;
		Texture decayIcon = TextureHelper.GetImageAsTexture("GalroVia_Decay.png");

		var rulebookDescriptionField = typeof(AbilityInfo).GetField("rulebookDescription", BindingFlags.Instance | BindingFlags.NonPublic);
		// If the non-public field is not found, the ability still registers, but with no rulebook
		// description.
		if (rulebookDescriptionField != null)
		{
			rulebookDescriptionField.SetValue(decayInfo, "At the start of its turn, [creature] takes 1 damage.");
		}

		ability = AbilityManager.Add("GALROVIA", decayInfo, typeof(DecayBehaviour), decayIcon);
		DecayAbility = decayInfo.ability;
	}
}

public class DecayBehaviour : AbilityBehaviour
{
	public override Ability Ability => DecayAPI.ability.Id;

	public override bool RespondsToUpkeep(bool playerUpkeep)
	{
		if (base.Card == null || base.Card.Dead || !base.Card.OnBoard)
		{
			return false;
		}

		// True only on the owner's own upkeep. A player card (OpponentCard false) responds when
		// playerUpkeep is true, and an opponent card responds when it is false.
		return base.Card.OpponentCard != playerUpkeep;
	}

	public override IEnumerator OnUpkeep(bool playerUpkeep)
	{
		// Checked again because the card can die or leave the board between the response check and
		// this trigger.
		if (base.Card == null || base.Card.Dead || !base.Card.OnBoard)
		{
			yield break;
		}

		yield return PreSuccessfulTriggerSequence();
		yield return base.Card.TakeDamage(1, null);
		yield return LearnAbility(0f);
	}
}
