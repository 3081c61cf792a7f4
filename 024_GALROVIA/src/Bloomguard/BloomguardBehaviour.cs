using HarmonyLib;
using InscryptionAPI.Card;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DiskCardGame;
using System.Linq;
using InscryptionAPI.Helpers.Extensions;

namespace GALROVIA.Bloomguard
{
	/// <summary>
	/// Cuts damage to friendly neighbours by 1 whenever they are hit, and heals each damaged
	/// neighbour by 1 at the end of its owner's turn.
	/// </summary>
	public class BloomguardBehaviour : ExtendedAbilityBehaviour, InscryptionAPI.Triggers.IModifyDamageTaken
	{
		public override Ability Ability => BloomguardAPI.ability.Id;

		// Robust, null-safe check for adjacent friendly cards
		private List<PlayableCard> GetAdjacentFriendlyCards()
		{
			var result = new List<PlayableCard>();
			if (Card == null || Card.Dead || !Card.OnBoard) return result;
			if (Card.Slot == null) return result;
			// Neighbours are read from the current slot, so a card that moves away stops counting
			// at once.
			var adj = Card.Slot.GetAdjacentCards();
			foreach (var card in adj)
			{
				if (card == null || card == Card || card.Dead || !card.OnBoard) continue;
				if (card.OpponentCard != Card.OpponentCard) continue; // friendly only
				result.Add(card);
			}
			return result;
		}

		// Trigger condition: the end of this card's owner's turn
		public override bool RespondsToTurnEnd(bool playerTurnEnd)
		{
			if (Card == null || Card.Dead || !Card.OnBoard) return false;
			// Fires only when the ending turn belongs to this card's side.
			if (playerTurnEnd == Card.OpponentCard) return false;
			return true;
		}

		// Modify incoming damage to friendly adjacent cards: reduce by 1
		public bool RespondsToModifyDamageTaken(PlayableCard target, int damage, PlayableCard attacker, int originalDamage)
		{
			if (Card == null || Card.Dead || !Card.OnBoard) return false;
			if (Card.Slot == null) return false;
			if (target == null || target.Dead || !target.OnBoard) return false;
			// Only mitigate damage to friendly adjacent cards (not to this card itself)
			if (target == Card) return false;
			if (target.OpponentCard != Card.OpponentCard) return false; // friendly only
			// Check if target is adjacent to this card
			var adj = Card.Slot.GetAdjacentCards();
			if (!adj.Contains(target)) return false;
			return true;
		}

		/// <summary>
		/// Priority 0 among damage modifiers.
		/// </summary>
		public int TriggerPriority(PlayableCard target, int damage, PlayableCard attacker)
		{
			return 0;
		}

		public int OnModifyDamageTaken(PlayableCard target, int damage, PlayableCard attacker, int originalDamage)
		{
			// Only respond if this card is alive, on board, and target is a valid friendly adjacent
			if (Card == null || Card.Dead || !Card.OnBoard) return damage;
			if (target == null || target.Dead || !target.OnBoard) return damage;
			// Rechecks the full set of conditions so that a direct call cannot reduce damage to a
			// card that does not qualify.
			if (!RespondsToModifyDamageTaken(target, damage, attacker, originalDamage)) return damage;
			// Clamped at zero: 3 becomes 2, and 0 stays 0.
			int newDamage = Math.Max(0, damage - 1);
			// The negation animation plays only when damage was actually reduced.
			if (target.Anim != null && newDamage != damage)
				target.Anim.StrongNegationEffect();
			return newDamage;
		}


		public override IEnumerator OnTurnEnd(bool playerTurnEnd)
		{
			if (Card == null || Card.Dead || !Card.OnBoard) yield break;
			var adjacents = GetAdjacentFriendlyCards();
			if (adjacents.Count == 0) yield break;
			// For each damaged adjacent card, heal and show trigger
			// Only perform one ability animation, but heal all valid cards
			// Check if any adjacent is actually healable
			bool any = false;
			foreach (var card in adjacents)
			{
				// Info.Health is the base value, so a card is healed only up to its base health,
				// never past it.
				if (card != null && !card.Dead && card.OnBoard && card.Health < card.Info.Health)
				{
					any = true; break;
				}
			}
			if (!any) yield break;
			yield return PreSuccessfulTriggerSequence();
			foreach (var card in adjacents)
			{
				if (card == null || card.Dead || !card.OnBoard) continue;
				if (card.Health < card.Info.Health)
				{
					card.HealDamage(1);
				}
			}
			yield return LearnAbility(0.25f);
		}
	}
}
