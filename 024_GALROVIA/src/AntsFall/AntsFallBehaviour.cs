/*
 * At the end of its owner's turn, an on-board card with this ability produces an Ant card. A free
 * slot on the owner's side is chosen with a System.Random seeded from the save file, and the Ant
 * is created there. With no free slot, the Ant goes to the opponent's queue for an opponent card
 * or into the player's hand otherwise. The seed helper advances a private save-file field on each
 * call, so consecutive falls draw from different seeds.
 */
using InscryptionAPI.Card;
using InscryptionAPI.Helpers.Extensions;
using System.Collections;
using System.Collections.Generic;
using DiskCardGame;
using UnityEngine;
using HarmonyLib;

namespace GALROVIA.AntsFall
{
    public class AntsFallBehaviour : AbilityBehaviour
    {
        private const string ANT_CARD_NAME = "Ant";
        public override Ability Ability => AntsFallAPI.ability.Id;

        public override bool RespondsToTurnEnd(bool playerTurnEnd)
        {
            // A player card fires when playerTurnEnd is true and an opponent card when it is
            // false.
            return base.Card != null && base.Card.OnBoard && playerTurnEnd != base.Card.OpponentCard;
        }

        public override IEnumerator OnTurnEnd(bool playerTurnEnd)
        {
            yield return base.PreSuccessfulTriggerSequence();

            var antInfo = CardLoader.GetCardByName(ANT_CARD_NAME);
            if (antInfo == null)
            {
                Debug.LogError("[AntsFall] 找不到原版卡牌 Ant！");
                yield break;
            }

            List<CardSlot> freeSlots = this.GetFreeSlots();
            if (freeSlots.Count > 0)
            {
                int seed = GetAntFallSeed();
                System.Random random = new System.Random(seed);
                int index = random.Next(freeSlots.Count);
                var targetSlot = freeSlots[index];

                // Returns after placing, so the queue and hand fallbacks run only when no slot is
                // free.
                yield return BoardManager.Instance.CreateCardInSlot(antInfo, targetSlot, 0.15f, true);

                yield return base.LearnAbility(0f);
                yield break;
            }

            if (base.Card.OpponentCard)
            {
                yield return GALROVIA.Utilities.OpponentQueueUtility.AddCard(antInfo);
            }
            else
            {
                yield return AddToPlayerHand(antInfo);
            }

            yield return base.LearnAbility(0f);
        }

        private List<CardSlot> GetFreeSlots()
        {
            var result = new List<CardSlot>();
            // Only null-free, empty slots on this card's own side are collected.
            var slots = base.Card.OpponentCard ? BoardManager.Instance.OpponentSlotsCopy : BoardManager.Instance.PlayerSlotsCopy;
            foreach (var slot in slots)
            {
                if (slot == null)
                    continue;
                if (slot.Card == null)
                    result.Add(slot);
            }
            return result;
        }

        private static int GetAntFallSeed()
        {
            var saveFile = SaveManager.SaveFile;
            if (saveFile == null)
                return 0;

            // The seed is read before the field is incremented; without a save file the seed is 0.
            int seed = saveFile.GetCurrentRandomSeed();

            var randomSeedField = AccessTools.Field(typeof(SaveFile), "randomSeed");
            if (randomSeedField != null)
            {
                int current = (int)randomSeedField.GetValue(saveFile);
                randomSeedField.SetValue(saveFile, current + 1);
            }
            else
            {
                // Without the field the seed does not advance, so repeated falls reuse it.
                Debug.LogError("[AntsFall] 找不到 SaveFile.randomSeed，无法推进随机种子。");
            }

            return seed;
        }

        private IEnumerator AddToPlayerHand(CardInfo antInfo)
        {
            // Switches to the default view with 0.2 second pauses before and after, only when
            // another view is active.
            if (ViewManager.Instance.CurrentView != View.Default)
            {
                yield return new WaitForSeconds(0.2f);
                ViewManager.Instance.SwitchToView(View.Default, false, false);
                yield return new WaitForSeconds(0.2f);
            }

            var playerCard = CardSpawner.SpawnPlayableCard(antInfo);
            // Nothing is added if spawning returns null.
            if (playerCard == null)
                yield break;

            yield return PlayerHand.Instance.AddCardToHand(playerCard, Vector3.zero, 0.25f);
        }
    }
}
