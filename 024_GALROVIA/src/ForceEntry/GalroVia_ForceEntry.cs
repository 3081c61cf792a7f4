/*
 * Registers an ability that acts while its card is still in the player's hand and marks it as
 * learned in ProgressionData. RespondsToOtherCardDie only screens for three things: the card is in
 * hand, the dead card belonged to the opponent, and at least one living player card is on the
 * board. OnOtherCardDie does the real checks. It waits, confirms the card is still in hand,
 * requires the reported killer to be a living player card in a slot, kills that killer, then buffs
 * this card and plays it into the slot the killer left.
 */
using GALROVIA.CardTraits;
using DiskCardGame;
using InscryptionAPI.Card;
using InscryptionAPI.Helpers;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace GALROVIA.ForceEntry
{
    public static class ForceEntryAPI
    {
        public static AbilityManager.FullAbility ability;
        public static Ability ForceEntryAbility;

        public static void Init()
        {
            AbilityInfo newInfo = ScriptableObject.CreateInstance<AbilityInfo>();
            newInfo.name = "Force Entry";
            newInfo.rulebookName = "Force Entry";
            newInfo.metaCategories = new List<AbilityMetaCategory> { AbilityMetaCategory.Part1Rulebook, AbilityMetaCategory.Part1Modular };
            newInfo.powerLevel = 3;
            newInfo.opponentUsable = false;
            newInfo.canStack = false;

            Texture tex = TextureHelper.GetImageAsTexture("GalroVia_ForceEntry.png", FilterMode.Point);
            System.Reflection.FieldInfo descField = typeof(AbilityInfo).GetField("rulebookDescription", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
            if (descField != null)
            {
                descField.SetValue(newInfo, "When a friendly unit kills an enemy, [creature] kills that friendly unit, gains 2 Power, then enters play.");
            }
            
            ability = AbilityManager.Add("GALROVIA", newInfo, typeof(ForceEntryBehaviour), tex);
            ForceEntryAbility = newInfo.ability;

            // The Contains guard means running Init again does not add the id twice.
            if (!ProgressionData.Data.learnedAbilities.Contains(ability.Id))
            {
                ProgressionData.Data.learnedAbilities.Add(ability.Id);
            }
        }
    }
    /// <summary>
    /// Works from the player's hand. When an opponent card dies, the living player card that killed
    /// it is killed, and this card is played into the freed slot with +2 attack.
    /// </summary>
    public class ForceEntryBehaviour : AbilityBehaviour
    {
        public override Ability Ability
        {
            get { return ForceEntryAPI.ability.Id; }
        }
        /// <summary>
        /// Set to -1 instead of the default, which changes where this trigger runs among others
        /// answering the same event.
        /// </summary>
        public override int Priority => -1;

        /// <summary>
        /// Builds a fresh list on each call and skips empty slots and any card that is dead, off
        /// the board, owned by the opponent or without a slot.
        /// </summary>
        private List<PlayableCard> GetFriendlyCards()
        {
            List<PlayableCard> list = new List<PlayableCard>();
            List<CardSlot> playerSlotsCopy = Singleton<BoardManager>.Instance.PlayerSlotsCopy;
            foreach (CardSlot slot in playerSlotsCopy)
            {
                if (slot == null || slot.Card == null)
                {
                    continue;
                }

                PlayableCard card = slot.Card;
                if (card.Dead || !card.OnBoard || card.OpponentCard || card.Slot == null)
                {
                    continue;
                }

                list.Add(card);
            }
            return list;
        }

        public override bool RespondsToOtherCardDie(PlayableCard card, CardSlot deathSlot, bool fromCombat, PlayableCard killer)
        {
            if (this.Card == null || this.Card.Dead)
            {
                return false;
            }

            // Checking hand membership is what limits the ability to the hand; a copy on the board
            // never responds.
            PlayerHand hand = Singleton<PlayerHand>.Instance;
            if (hand == null || !hand.CardsInHand.Contains(this.Card))
            {
                return false;
            }

            // Only deaths of opponent cards qualify. The killer is checked once the trigger runs.
            if (card == null || !card.OpponentCard)
            {
                return false;
            }

            // The killer is not examined here, so the trigger can start and then stop with no
            // effect when the killer is null or an opponent card.
            return GetFriendlyCards().Count > 0;
        }

        public override IEnumerator OnOtherCardDie(PlayableCard card, CardSlot deathSlot, bool fromCombat, PlayableCard killer)
        {
            if (this.Card == null || card == null)
            {
                yield break;
            }

            PlayerHand hand = Singleton<PlayerHand>.Instance;
            if (hand == null || !hand.CardsInHand.Contains(this.Card))
            {
                yield break;
            }

            yield return new WaitForSeconds(0.5f);

            // The half-second wait lets other effects run, so the card is checked again for death
            // and for having left the hand.
            if (this.Card == null || this.Card.Dead || !hand.CardsInHand.Contains(this.Card))
            {
                yield break;
            }

            // 選択
            PlayableCard targetCard = killer;
            // Only a living player card still in a slot qualifies as the target; otherwise nothing
            // happens.
            if (targetCard == null || targetCard.Dead || !targetCard.OnBoard || targetCard.OpponentCard || targetCard.Slot == null)
            {
                yield break;
            }

            // Saved before the killer dies, so the destination is still known after the killer
            // leaves the board.
            CardSlot targetSlot = targetCard.Slot;
            yield return base.PreSuccessfulTriggerSequence();

            // The killer dies without counting as a sacrifice, with this card passed as the one
            // that killed it.
            yield return targetCard.Die(false, this.Card, true);

            yield return new WaitForSeconds(0.1f);
            
            if (this.Card == null || this.Card.Dead || !hand.CardsInHand.Contains(this.Card))
            {
                yield break;
            }

            // If the slot is already filled again, the sequence stops. The killer stays dead, and
            // this card stays in hand without the buff.
            if (targetSlot == null || targetSlot.Card != null)
            {
                yield break;
            }

            // The two arguments are attack 2 and health 0. The mod is added before the card is
            // played, so it enters the board with +2 attack.
            CardModificationInfo powerMod = new CardModificationInfo(2, 0);
            this.Card.AddTemporaryMod(powerMod);
            this.Card.RenderCard();

            // Plays the card straight from hand into the freed slot.
            yield return hand.PlayCardOnSlot(this.Card, targetSlot);
            yield return base.LearnAbility(0.5f);

            yield break;
        }
    }
}
