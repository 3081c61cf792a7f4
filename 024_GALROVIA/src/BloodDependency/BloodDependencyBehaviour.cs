/*
 * Records whether its card has killed another card. At the end of its owner's turn, the card
 * survives if it has, or kills itself otherwise; the flag is cleared in both cases.
 */
using HarmonyLib;
using InscryptionAPI.Card;
using InscryptionAPI;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DiskCardGame;

namespace GALROVIA.BloodDependency
{
	public class BloodDependencyBehaviour : AbilityBehaviour
	{
		private bool hasKilledThisTurn = false;

		public override Ability Ability => BloodDependencyAPI.ability.Id;

		public override bool RespondsToOtherCardDie(PlayableCard card, CardSlot deathSlot, bool fromCombat, PlayableCard killer)
		{
			if (Card == null || Card.Dead) return false;
			if (card == null || card == Card) return false;
			
			// Only deaths credited to this card as the killer set the flag, and the card's own
			// death is excluded.
			return killer == Card;
		}

		public override IEnumerator OnOtherCardDie(PlayableCard card, CardSlot deathSlot, bool fromCombat, PlayableCard killer)
		{
			hasKilledThisTurn = true;
			yield break;
		}

		public override bool RespondsToTurnEnd(bool playerTurnEnd)
		{
			if (Card == null || Card.Dead || !Card.OnBoard) return false;
			
			// True at the end of the turn of the card's own side.
			return playerTurnEnd != Card.OpponentCard;
		}

		public override IEnumerator OnTurnEnd(bool playerTurnEnd)
		{
			if (Card == null || Card.Dead || !Card.OnBoard) yield break;

			// If we killed something this turn, we're safe
			if (hasKilledThisTurn)
			{
				hasKilledThisTurn = false;
				yield break;
			}

			// The trigger animation plays only on the path that kills the card; a card that did
			// kill this turn returns silently.
			yield return PreSuccessfulTriggerSequence();

			// Re-check after animation
			if (Card == null || Card.Dead) yield break;

			// Kill self
			hasKilledThisTurn = false; // Reset before dying
			yield return Card.Die(false, null, true);
		}
	}
}
