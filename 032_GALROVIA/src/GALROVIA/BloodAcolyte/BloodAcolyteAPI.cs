/*
 * Adds a card ability that rewards sacrifices. Init registers it with the Inscryption API,
 * BloodAcolyteBehaviour only reports its id, and a Harmony prefix on PlayableCard.Sacrifice
 * applies the effect. Before each sacrifice, the prefix collects the cards in board slots and in
 * the player's hand. Each card carrying the ability gains 1 attack, and loses 1 blood cost while
 * that cost is above zero. When the card asking for the sacrifice has the GALROVIA_BLOOD_DEVOURER
 * trait, the attack gain goes into the card's info mods instead of a temporary mod.
 */
using DiskCardGame;
using HarmonyLib;
using InscryptionAPI.Card;
using InscryptionAPI.Helpers;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Reflection.Emit;
using UnityEngine;

namespace GALROVIA.BloodAcolyte
{
    public static class BloodAcolyteAPI
    {
        /// <summary>
        /// Set by Init. The behaviour and the sacrifice patch both read its Id, so neither works
        /// before Init has run.
        /// </summary>
        public static AbilityManager.FullAbility ability;

        public static void Init()
        {
            AbilityInfo abilityInfo = ScriptableObject.CreateInstance<AbilityInfo>();
            abilityInfo.name = "Blood Acolyte";
            abilityInfo.rulebookName = "Blood Acolyte";
            abilityInfo.metaCategories = new List<AbilityMetaCategory> { AbilityMetaCategory.Part1Rulebook }; 
            abilityInfo.powerLevel = 5;
            abilityInfo.opponentUsable = false;
            abilityInfo.canStack = false;

            Texture icon = TextureHelper.GetImageAsTexture("GALROVIA_Blood_Acolyte.png");

            // The description field is not public, so it is set by reflection. If the field is not
            // found, the ability is registered without that text.
            var rulebookDescriptionField = typeof(AbilityInfo).GetField("rulebookDescription", BindingFlags.NonPublic | BindingFlags.Instance);
            if (rulebookDescriptionField != null)
            {
                rulebookDescriptionField.SetValue(abilityInfo, "[creature] grows stronger with each sacrifice.");
            }
            ability = AbilityManager.Add("GALROVIA",abilityInfo, typeof(BloodAcolyteBehaviour), icon);
        }
    }

    public class BloodAcolyteBehaviour : AbilityBehaviour
    {
        public override Ability Ability => BloodAcolyteAPI.ability.Id;
    }

    [HarmonyPatch(typeof(DiskCardGame.PlayableCard), "Sacrifice")]
    public static class BloodAcolyteSacrificeTriggerPatch
    {
        /// <summary>
        /// Runs on every call to Sacrifice, so each sacrificed card adds another buff to every
        /// acolyte.
        /// </summary>
        public static void Prefix(DiskCardGame.PlayableCard __instance)
        {
            if (__instance == null)
            {
                return;
            }
            if (Singleton<BoardManager>.Instance == null)
            {
                return;
            }
            PlayableCard sacrificeDemandingCard = Singleton<BoardManager>.Instance.CurrentSacrificeDemandingCard;
            if (sacrificeDemandingCard == null) return;
            bool hasDevourerTrait = CardTraits.CardTraitHelper.HasTrait(sacrificeDemandingCard, "GALROVIA_BLOOD_DEVOURER");

            BoardManager boardManager = Singleton<BoardManager>.Instance;
            List<PlayableCard> cardsToBuff = new List<PlayableCard>(); 
            foreach (CardSlot slot in boardManager.AllSlots)
            {
                if (slot.Card != null)
                {
                    cardsToBuff.Add(slot.Card);
                }
            }
            if (Singleton<PlayerHand>.Instance != null)
            {
                foreach (PlayableCard cardInHand in Singleton<PlayerHand>.Instance.CardsInHand)
                {
                    if (cardInHand != null)
                    {
                        cardsToBuff.Add(cardInHand);
                    }
                }
            }
            foreach (PlayableCard card in cardsToBuff)
            {
                if (card.Info == null)
                {
                    continue;
                }                
                if (!card.Info.Abilities.Contains(BloodAcolyteAPI.ability.Id))
                {
                    continue;
                }                
                CardModificationInfo attackMod = new CardModificationInfo();
                attackMod.attackAdjustment = 1;
                CardModificationInfo costMod = new CardModificationInfo();
                // Blood cost is lowered only when BloodCost() is above zero at that moment. For
                // example, a card at 1 blood drops to 0, while a card already at 0 gets only the
                // attack gain.
                if (card.BloodCost() > 0)
                {
                    costMod.bloodCostAdjustment = -1;
                }
                if (hasDevourerTrait)
                {
                    // Mods may be null on the info, so the list is created before the attack mod
                    // is added to it.
                    if (card.Info.Mods == null)
                    {
                        card.Info.Mods = new List<CardModificationInfo>();
                    }
                    card.Info.Mods.Add(attackMod);
                    card.AddTemporaryMod(costMod);

                } else
                {
                    // Without the trait, the attack gain and the cost cut share one temporary mod.
                    CardModificationInfo attackAndCostMod = new CardModificationInfo();
                    attackAndCostMod.attackAdjustment = 1;
                    if (card.BloodCost() > 0)
                    {
                        attackAndCostMod.bloodCostAdjustment = -1;
                    }
                    card.AddTemporaryMod(attackAndCostMod);

                }
            }
        }
    }
}
