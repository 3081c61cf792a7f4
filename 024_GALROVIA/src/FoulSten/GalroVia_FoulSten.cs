/*
 * Lowers the attack of enemy cards by slot, and the effect spreads as its holder takes damage.
 * slotDebuffs keeps one penalty per opposing slot. EnsureSlotDebuffs sizes it on first use with
 * the first slot at 1, and GetPassiveAttackBuff returns the negated penalty for whichever enemy
 * slot the target is in. Each OnTakeDamage adds 1 to the slot at nextSlotIndex and moves the index
 * on, wrapping back to 0. FoulStenAPI.Init must run before the Ability getter reads the stored
 * FullAbility.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DiskCardGame;
using InscryptionAPI.Card;
using InscryptionAPI.Helpers;
using UnityEngine;

namespace GALROVIA.FoulSten
{
    public class FoulStenBehaviour : ExtendedAbilityBehaviour
    {
        public override Ability Ability
        {
            get { return FoulStenAPI.ability.Id; }
        }

        /// <summary>
        /// Indexed in the same order as the list from GetOpposingSlots. Penalties belong to slots,
        /// not cards, so a card that moves into a penalised slot gets that penalty.
        /// </summary>
        private List<int> slotDebuffs = new List<int>();
        private int nextSlotIndex = 1;
        private bool initialized = false;

        /// <summary>
        /// The opposing side is the player's slots for an opponent card and the opponent's slots
        /// otherwise. With no card or board, the list is empty.
        /// </summary>
        private List<CardSlot> GetOpposingSlots()
        {
            if (this.Card == null)
            {
                return new List<CardSlot>();
            }

            BoardManager bm = Singleton<BoardManager>.Instance;
            if (bm == null)
            {
                return new List<CardSlot>();
            }

            if (this.Card.OpponentCard)
            {
                return bm.PlayerSlotsCopy;
            }
            return bm.OpponentSlotsCopy;
        }

        /// <summary>
        /// On first use with count 4, this gives [1,0,0,0] and nextSlotIndex 1. With count 1 it
        /// gives [1] and index 0, because 1 % 1 is 0. A count of 0 or less changes nothing.
        /// </summary>
        private void EnsureSlotDebuffs(int count)
        {
            if (count <= 0)
            {
                return;
            }

            if (!initialized)
            {
                slotDebuffs.Clear();
                for (int i = 0; i < count; i++)
                {
                    slotDebuffs.Add(0);
                }
                slotDebuffs[0] = 1;
                nextSlotIndex = 1 % count;
                initialized = true;
                return;
            }

            // After the first use, a change in slot count pads with zeros or trims from the end
            // and keeps existing penalties. The index is then wrapped into range.
            while (slotDebuffs.Count < count)
            {
                slotDebuffs.Add(0);
            }
            while (slotDebuffs.Count > count)
            {
                slotDebuffs.RemoveAt(slotDebuffs.Count - 1);
            }
            nextSlotIndex %= count;
        }

        public override int GetPassiveAttackBuff(PlayableCard target)
        {
            if (this.Card == null || this.Card.Dead || !this.Card.OnBoard || target == null || target.Dead || target.Slot == null)
            {
                return 0;
            }

            // Cards on this card's own side are never debuffed.
            if (target.OpponentCard == this.Card.OpponentCard)
            {
                return 0;
            }

            List<CardSlot> opposingSlots = GetOpposingSlots();
            EnsureSlotDebuffs(opposingSlots.Count);
            // IndexOf gives -1 when the target's slot is not among the opposing slots, which the
            // next check turns into no effect.
            int slotIndex = opposingSlots.IndexOf(target.Slot);
            if (slotIndex < 0 || slotIndex >= slotDebuffs.Count)
            {
                return 0;
            }

            // Negated, so a slot penalty of 2 gives that card -2 attack.
            return -slotDebuffs[slotIndex];
        }

        public override bool RespondsToTakeDamage(PlayableCard source)
        {
            if (this.Card == null || this.Card.Dead || !this.Card.OnBoard)
            {
                return false;
            }

            // The damage source is not checked, so damage from any source spreads the effect.
            return GetOpposingSlots().Count > 0;
        }

        public override IEnumerator OnTakeDamage(PlayableCard source)
        {
            if (this.Card == null || this.Card.Dead || !this.Card.OnBoard)
            {
                yield break;
            }

            List<CardSlot> opposingSlots = GetOpposingSlots();
            if (opposingSlots.Count == 0)
            {
                yield break;
            }

            EnsureSlotDebuffs(opposingSlots.Count);
            yield return base.PreSuccessfulTriggerSequence();

            // Example with 4 slots right after setup, [1,0,0,0] and index 1. The first hit gives
            // [1,1,0,0] and index 2. The third hit gives [1,1,1,1] and index 0. The fourth hit
            // gives [2,1,1,1] and index 1.
            int index = nextSlotIndex;
            slotDebuffs[index]++;
            nextSlotIndex++;
            if (nextSlotIndex >= opposingSlots.Count)
            {
                nextSlotIndex = 0;
            }

            // Only the card in the affected slot is re-rendered so its shown attack updates. An
            // empty slot keeps its penalty for the next occupant.
            CardSlot targetSlot = opposingSlots[index];
            if (targetSlot != null && targetSlot.Card != null)
            {
                targetSlot.Card.RenderCard();
            }

            yield return base.LearnAbility(0.25f);
        }
    }

    public static class FoulStenAPI
    {
        public static AbilityManager.FullAbility ability;

        public static void Init()
        {
            AbilityInfo newInfo = ScriptableObject.CreateInstance<AbilityInfo>();
            newInfo.name = "Foul Stench";
            newInfo.rulebookName = "Foul Stench";
            newInfo.metaCategories = new List<AbilityMetaCategory> { AbilityMetaCategory.Part1Rulebook, AbilityMetaCategory.Part1Modular };
            newInfo.powerLevel = 4;
            newInfo.opponentUsable = true;
            newInfo.canStack = false;
            Texture tex = TextureHelper.GetImageAsTexture("GalroVia_FoulSten.png", FilterMode.Point);
            System.Reflection.FieldInfo descField = typeof(AbilityInfo).GetField("rulebookDescription", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
            if (descField != null)
            {
                descField.SetValue(newInfo, "[creature] gives the enemy creature in the first slot -1 Attack. Whenever [creature] is damaged, this effect spreads to the next slot.");
            }
            ability = AbilityManager.Add("GALROVIA", newInfo, typeof(FoulStenBehaviour), tex);

            // The Contains guard keeps the id from being added twice to the learned list.
            if (!ProgressionData.Data.learnedAbilities.Contains(ability.Id))
            {
                ProgressionData.Data.learnedAbilities.Add(ability.Id);
            }
        }
    }


}
