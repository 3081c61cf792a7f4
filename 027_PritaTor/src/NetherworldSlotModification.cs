/*
 * Keeps whichever card sits in this modified slot in an incorporal state, and takes that state off
 * again when the card leaves or the modification is cleaned up. The currentCard field records the
 * card it has applied to, and every path compares against it so the state is applied only when the
 * occupant changes. Setup handles a card already in the slot, the slot-assignment event handles
 * newly placed cards, and the per-frame Update catches removals and replacements. Applying and
 * removing both pass this behaviour to IncorporalState.
 */
using System.Collections;
using System.Collections.Generic;
using APIPlugin;
using DiskCardGame;
using HarmonyLib;
using UnityEngine;
using GALROVIA.Incorporal;
using InscryptionAPI.Slots;

namespace PritaTor
{
    public class NetherworldSlotModification : SlotModificationBehaviour
    {
        /// <summary>
        /// Static, so every instance of this behaviour shares the same value.
        /// </summary>
        public static SlotModificationManager.ModificationType SlotType;

        /// <summary>
        /// Null when the slot holds no card the state was applied to.
        /// </summary>
        private PlayableCard currentCard;

        public override IEnumerator Setup()
        {
            // 初始化，假设开始时没有卡牌
            currentCard = null;
            UpdateCurrentCard();
            yield break;
        }

        public override bool RespondsToOtherCardAssignedToSlot(PlayableCard otherCard)
        {
            // 只要有卡被放到格子上就响应
            return otherCard != null;
        }

        public override IEnumerator OnOtherCardAssignedToSlot(PlayableCard otherCard)
        {
            if (otherCard == null)
                yield break;

            // 卡被放到格子上
            if (currentCard != null && currentCard != otherCard)
            {
                // The old occupant is released before the new card is tracked, so a swap leaves no
                // state behind.
                RemoveIncorporal(currentCard);
            }
            currentCard = otherCard;
            ApplyIncorporal(currentCard);
            yield break;
        }

        // 监听格子卡的变化，比如卡被移除
        // 这段在 Update 内检查
        private void Update()
        {
            if (Slot == null)
                return;

            PlayableCard slotCard = Slot.Card;
            // Example: card A is replaced by B. This block removes the state from A, and the next
            // block applies it to B.
            if (currentCard != null && slotCard != currentCard)
            {
                // 卡被移除了
                var oldCard = currentCard;
                // Cleared first so the check below treats any new occupant as untracked.
                currentCard = null;
                RemoveIncorporal(oldCard);
            }
            if (slotCard != null && slotCard != currentCard)
            {
                currentCard = slotCard;
                ApplyIncorporal(currentCard);
            }
        }

        private void ApplyIncorporal(PlayableCard card)
        {
            if (card == null)
                return;

            var incorporal = IncorporalState.GetOrCreate(card);
            if (incorporal == null)
                return;

            // Remove later receives this same instance.
            incorporal.Apply(this);
        }

        private void RemoveIncorporal(PlayableCard card)
        {
            if (card == null)
                return;

            // GetComponent rather than GetOrCreate, so a card that never received the state gets
            // nothing added here.
            var incorporal = card.GetComponent<IncorporalState>();
            if (incorporal == null)
                return;

            incorporal.Remove(this);
        }

        public override IEnumerator Cleanup(SlotModificationManager.ModificationType replacement)
        {
            if (currentCard != null)
            {
                // Same release order as in Update, so nothing stays tracked after cleanup.
                var oldCard = currentCard;
                currentCard = null;
                RemoveIncorporal(oldCard);
            }
            yield break;
        }

        // 初始化时格子上可能已经有卡
        private void UpdateCurrentCard()
        {
            if (Slot == null)
                return;
            var slotCard = Slot.Card;
            if (slotCard == null)
                return;
            currentCard = slotCard;
            ApplyIncorporal(currentCard);
        }
    }
}
