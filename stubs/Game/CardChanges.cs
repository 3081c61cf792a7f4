// Stand-in for the card game's changes to a card in play: healing, transforming into another card,
// leaving the board, blocked attacks, passive buffs from neighbours, and the copies of mods and cards
// these need; plus the hand's calls for cards that come back to it or are played from it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace DiskCardGame
{
    public partial class CardModificationInfo
    {
        public bool nonCopyable;
        public object Clone()
        {
            var copy = (CardModificationInfo)MemberwiseClone();
            copy.abilities = new List<Ability>(abilities);
            return copy;
        }
    }

    public partial class CardInfo
    {
        public Texture portraitTex;
    }

    public partial class CardAnimationController
    {
        public void ExitBoard(float tweenLength, Vector3 destinationOffset) { }
    }

    public partial class PlayableCard
    {
        public void HealDamage(int amount) => Status.damageTaken = Mathf.Max(0, Status.damageTaken - amount);
        public void SwitchToPortrait(Texture portrait) { }
        public void SetEnabled(bool enabled) { }

        /// <summary>Plays the exit animation and is gone: off its slot and destroyed.</summary>
        public void ExitBoard(float tweenDuration, Vector3 destinationOffset)
        {
            Anim.ExitBoard(tweenDuration, destinationOffset);
            if (Slot != null && Slot.Card == this) Slot.Card = null;
            Destroy(gameObject);
        }

        /// <summary>The card becomes the new card: its info and its sigils' behaviours change, its temporary mods and damage stay.</summary>
        public IEnumerator TransformIntoCard(CardInfo evolvedInfo, Action preTransformCallback = null, Action onTransformedCallback = null)
        {
            Anim.PlayTransformAnimation();
            preTransformCallback?.Invoke();
            foreach (var behaviour in TriggerHandler.receivers.OfType<AbilityBehaviour>().ToList())
            {
                TriggerHandler.receivers.Remove(behaviour);
                Destroy(behaviour);
            }
            SetInfo(evolvedInfo);
            foreach (var ability in temporaryMods.SelectMany(m => m.abilities)) AddAbilityBehaviour(ability);
            onTransformedCallback?.Invoke();
            yield break;
        }

        /// <summary>An attack on a card that cannot be attacked (a repulsive one) is blocked.</summary>
        public bool AttackIsBlocked(CardSlot opposingSlot) => opposingSlot.Card != null && opposingSlot.Card.HasAbility(Ability.PreventAttack);

        /// <summary>The attack others give it: one for each adjacent card that buffs its neighbours, one from an opposing card that
        /// buffs its enemy, and one less from an opposing card that debuffs its enemy, unless this card is made of stone.</summary>
        private int GetPassiveAttackBuffs() => !OnBoard ? 0 :
            Singleton<BoardManager>.Instance.GetAdjacentSlots(Slot).Count(s => s.Card != null && s.Card.HasAbility(Ability.BuffNeighbours))
            + (Slot.opposingSlot.Card != null && Slot.opposingSlot.Card.HasAbility(Ability.BuffEnemy) ? 1 : 0)
            - (Slot.opposingSlot.Card != null && Slot.opposingSlot.Card.HasAbility(Ability.DebuffEnemy) && !HasAbility(Ability.MadeOfStone) ? 1 : 0);

        /// <summary>No base sigil buffs a neighbour's health.</summary>
        private int GetPassiveHealthBuffs() => 0;
    }

    public partial class CardSpawner : Singleton<CardSpawner>
    {
        /// <summary>A new card carrying copies of another card's temporary mods, less the ability named.</summary>
        public static PlayableCard SpawnPlayableCardWithCopiedMods(CardInfo info, PlayableCard copyFrom, Ability abilityToExclude)
        {
            var card = SpawnPlayableCard(info);
            foreach (var mod in copyFrom.TemporaryMods)
            {
                var copy = (CardModificationInfo)mod.Clone();
                copy.abilities.Remove(abilityToExclude);
                card.AddTemporaryMod(copy);
            }
            return card;
        }
    }

    public partial class PlayerHand
    {
        /// <summary>A card taken into the hand; one coming from the board leaves its slot.</summary>
        public IEnumerator AddCardToHand(PlayableCard card, Vector3 spawnOffset, float onDrawnTriggerDelay = 0f)
        {
            if (card.Slot != null && card.Slot.Card == card) card.Slot.Card = null;
            card.Slot = null;
            yield return AddCardToHand(card);
        }

        /// <summary>Played with no sacrifices.</summary>
        public IEnumerator PlayCardOnSlot(PlayableCard card, CardSlot slot) => PlayCardOnSlot(card, slot, new List<CardSlot>());

        public void OnCardInspected(PlayableCard card) { }
    }
}
