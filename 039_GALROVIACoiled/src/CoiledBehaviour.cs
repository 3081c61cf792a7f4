/*
 * Gives a card temporary attack. Each positive hit by an ally on its side, while the card is alive
 * on the board, raises a per-instance counter by one. The counter is added to the card's own
 * attack and reset when its owner's turn ends. Every instance also joins a shared static list on
 * Awake and leaves it on OnDestroy.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using DiskCardGame;
using InscryptionAPI.Card;

namespace GALROVIA.Coiled
{
	public class CoiledBehaviour : InscryptionAPI.Card.ExtendedAbilityBehaviour
	{
		public override DiskCardGame.Ability Ability
		{
			get
			{
				return CoiledAPI.ability.Id;
			}
		}

		private void Awake()
		{
			RegisterCoiled();
		}

		private void RegisterCoiled()
		{
			// The Contains check keeps each instance in the shared list at most once.
			if (!ActiveCoiled.Contains(this))
			{
				ActiveCoiled.Add(this);
			}
		}

		private void RemoveCoiled()
		{
			ActiveCoiled.Remove(this);
		}

		private void OnDestroy()
		{
			RemoveCoiled();
		}

		public bool IsActiveForCoiled()
		{
			return base.Card != null && !base.Card.Dead;
		}

		public override int GetPassiveAttackBuff(PlayableCard target)
		{
			if (base.Card == null || base.Card.Dead || !base.Card.OnBoard)
			{
				return 0;
			}
			// The buff applies only to the holder itself; after two ally hits coiledStacks is 2,
			// so its attack shows +2.
			if (target != base.Card)
			{
				return 0;
			}
			return coiledStacks;
		}

		// Coiled은 "데미지를 가한 아군"에 반응하는 아군 트리거 — OnOtherCardDealtDamage 하나만 덮어씁니다.
		public override bool RespondsToOtherCardDealtDamage(PlayableCard attacker, int amount, PlayableCard target)
		{
			if (base.Card == null || base.Card.Dead || !base.Card.OnBoard)
			{
				return false;
			}
			if (attacker == null || attacker.Dead)
			{
				return false;
			}
			// Cards count as allies when their OpponentCard flags match.
			if (attacker.OpponentCard != base.Card.OpponentCard)
			{
				return false;
			}
			return amount > 0;
		}

		public override IEnumerator OnOtherCardDealtDamage(PlayableCard attacker, int amount, PlayableCard target)
		{
			if (base.Card == null || base.Card.Dead || !base.Card.OnBoard)
			{
				yield break;
			}
			yield return base.PreSuccessfulTriggerSequence();
			coiledStacks++;
			yield return base.LearnAbility(0.25f);
			yield break;
		}

		/// <summary>
		/// Same counting as the override, but it has no OnBoard check and ignores hits dealt by the
		/// card itself.
		/// </summary>
		public IEnumerator OnWaterborneOtherCardDealtDamage(PlayableCard attacker, int amount, PlayableCard target)
		{
			if (base.Card == null || base.Card.Dead)
			{
				yield break;
			}
			if (attacker == null || attacker.Dead)
			{
				yield break;
			}
			if (attacker == base.Card)
			{
				yield break;
			}
			if (attacker.OpponentCard != base.Card.OpponentCard)
			{
				yield break;
			}
			if (amount <= 0)
			{
				yield break;
			}
			yield return base.PreSuccessfulTriggerSequence();
			coiledStacks++;
			yield return base.LearnAbility(0.25f);
			yield break;
		}

		public override bool RespondsToTurnEnd(bool playerTurnEnd)
		{
			if (base.Card == null || base.Card.Dead || !base.Card.OnBoard)
			{
				return false;
			}
			bool isPlayerCard = !base.Card.OpponentCard;
			// True only when the ending turn is the owner's, so stacks gained in the other side's
			// turn carry over until the owner's turn ends.
			return playerTurnEnd == isPlayerCard;
		}

		public override IEnumerator OnTurnEnd(bool playerTurnEnd)
		{
			coiledStacks = 0;
			yield break;
		}

		public static List<CoiledBehaviour> ActiveCoiled = new List<CoiledBehaviour>();

		private int coiledStacks = 0;
	}
}
