/*
 * Plugin entry point. On Awake it registers five card appearance behaviours and stores each
 * returned Appearance in that class's static ID field, registers the Broken, Holy and Pure pelts
 * with the trader, then applies every Harmony patch in the assembly. The Broken pelt trades for
 * Nature-temple trader cards that can be weakened. Each offered card gets a one-time modification
 * that lowers attack or health or negates an ability, and renames the card. Two helpers report
 * whether a Broken or Holy pelt is in the player's hand.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BepInEx;
using BepInEx.Logging;
using HarmonyLib;
using InscryptionAPI.Card;
using InscryptionAPI.Dialogue;
using InscryptionAPI.Pelts;
using InscryptionAPI.Pelts.Extensions;
using DiskCardGame;
using GALROVIA.Pelt;
using UnityEngine;

namespace GALROVIA.Pelt
{
    [BepInPlugin(PluginGuid, PluginName, PluginVersion)]
    public class Plugin : BaseUnityPlugin
    {
        public const string PluginGuid = "GALROVIA.Pelt";
        public const string PluginName = "GALROVIA Pelt";
        public const string PluginVersion = "1.0.0";

        internal static Plugin Instance;
        internal static ManualLogSource Log;

        private const string BrokenPeltName = "GALROVIA_BROKEN_PELT";
        private const string HolyPeltName = "GALROVIA_HOLY_PELT";


        private const string BrokenModificationId = "GALROVIA_BROKEN_PELT_MOD";

        private void Awake()
        {
            Instance = this;
            Log = Logger;


            // All steps share one try block, so an exception in any registration skips the rest,
            // Harmony patching included, and is only logged.
            try
            {
                // 注册卡牌外观行为
                var rainbowResult = CardAppearanceBehaviourManager.Add(
                    PluginGuid, "RainbowEmission", typeof(RainbowEmission));
                RainbowEmission.ID = rainbowResult.Id;

                var sacredResult = CardAppearanceBehaviourManager.Add(
                    PluginGuid, "SacredSilver", typeof(SacredSilver));
                SacredSilver.ID = sacredResult.Id;

                // 注册主题背景
                var eerieResult = CardAppearanceBehaviourManager.Add(
                    PluginGuid, "GalroVia_Eerie_Forest_Background", typeof(GalroViaEerieForestBackground));
                GalroViaEerieForestBackground.ID = eerieResult.Id;

                var plantResult = CardAppearanceBehaviourManager.Add(
                    PluginGuid, "GalroVia_Plant_Background", typeof(GalroViaPlantBackground));
                GalroViaPlantBackground.ID = plantResult.Id;

                var mythResult = CardAppearanceBehaviourManager.Add(
                    PluginGuid, "GalroVia_Myth_Background", typeof(GalroViaMythBackground));
                GalroViaMythBackground.ID = mythResult.Id;

                // 注册残破皮毛到商人
                RegisterBrokenPelt();

                // 注册神圣皮毛
                HolyPelt.Initialize();

                // 注册纯真皮毛
                PurePelt.Initialize();


                // Harmony 补丁
                var harmony = new Harmony(PluginGuid);
                harmony.PatchAll();
            }
            catch (Exception ex)
            {
                Log.LogError("[GALROVIA Pelt] Initialization failed: " + ex);
            }
        }

        /// <summary>
        /// 注册残破皮毛到商人系统
        /// </summary>
        private void RegisterBrokenPelt()
        {
            // Without the card, this pelt is not registered, but the rest of Awake still
            // continues.
            CardInfo peltCard = CardLoader.GetCardByName(BrokenPeltName);
            if (peltCard == null)
            {
                Log.LogError("[GALROVIA Pelt] Could not find card: " + BrokenPeltName);
                return;
            }

            Func<List<CardInfo>> availableCardsFunc = () =>
            {
                List<CardInfo> cards = CardLoader.GetUnlockedCards(
                    CardMetaCategory.TraderOffer,
                    CardTemple.Nature
                );
                // Only cards that ModifyBrokenCard has a stat or ability to take away are offered.
                cards.RemoveAll(card => !CanBeBroken(card));
                return cards;
            };

            // Buys for 1, sells for 0, appears from trader difficulty 8 and is not sold by the
            // trapper.
            var pelt = PeltManager.New(
                modGUID: PluginGuid,
                peltCard: peltCard,
                getAvailableCards: availableCardsFunc,
                buyPrice: 1,
                sellPrice: 0,
                minTraderDifficulty: 8
            );

            pelt.isSoldByTrapper = false;
            pelt.peltTierName = "Broken";

            DialogueManager.GenerateTraderPeltsEvent(
                modGUID: PluginGuid,
                peltData: pelt,
                extraPreFightLines: new List<CustomLine>
                {
                    "What good do you think I have to offer you?",
                }
            );

            pelt.SetModifyCardChoiceAtTrader(ModifyBrokenCard);
            pelt.SetModifyCardChoiceAtTrader(ModifyBrokenCard);
            Log.LogInfo("[GALROVIA Pelt] Registered GALROVIA_BROKEN_PELT.");
        }

        /// <summary>
        /// Mirrors the choices in ModifyBrokenCard. Attack above 0 can lose 1. Health above 2 can
        /// lose 2 and still keep at least 1 (3 becomes 1). Any ability can be negated.
        /// </summary>
        private static bool CanBeBroken(CardInfo cardInfo)
        {
            if (cardInfo == null) return false;
            if (cardInfo.Attack > 0) return true;
            if (cardInfo.Health > 2) return true;
            if (cardInfo.Abilities != null && cardInfo.Abilities.Count > 0) return true;
            return false;
        }

        private static void ModifyBrokenCard(CardInfo cardInfo)
        {
            if (cardInfo == null) return;

            if (cardInfo.Mods != null)
            {
                foreach (var existingMod in cardInfo.Mods)
                {
                    if (existingMod == null) continue;
                    // A card that already carries the Broken mod is left untouched, so repeated
                    // calls don't stack penalties.
                    if (existingMod.singletonId == BrokenModificationId) return;
                }
            }

            int attackBefore = cardInfo.Attack;
            int healthBefore = cardInfo.Health;
            bool canReduceAttack = attackBefore > 0;
            bool canReduceHealth = healthBefore > 2;

            CardModificationInfo brokenMod = new CardModificationInfo();

            // Example: a 2/5 card can lose either stat, so a coin flip (Range(0, 2) gives 0 or 1)
            // picks -1 attack or -2 health. A 0/5 card always loses 2 health.
            if (canReduceAttack && canReduceHealth)
            {
                if (UnityEngine.Random.Range(0, 2) == 0)
                {
                    brokenMod.attackAdjustment = -1;
                }
                else
                {
                    brokenMod.healthAdjustment = -2;
                }
            }
            else if (canReduceAttack)
            {
                brokenMod.attackAdjustment = -1;
            }
            else if (canReduceHealth)
            {
                brokenMod.healthAdjustment = -2;
            }
            else
            {
                // Only reached for 0-attack cards with at most 2 health; if such a card also has
                // no ability, the mod carries just the new name.
                RemoveRandomAbility(cardInfo, brokenMod);
            }

            // Falls back to the internal card name when no display name is set; that name is then
            // placed into the translated "Broken {0}" format.
            string originalName = cardInfo.DisplayedNameLocalized;
            if (string.IsNullOrEmpty(originalName))
            {
                originalName = cardInfo.name;
            }
            brokenMod.nameReplacement = string.Format(Localization.Translate("Broken {0}"), originalName);
            brokenMod.singletonId = BrokenModificationId;

            if (cardInfo.Mods == null)
            {
                cardInfo.Mods = new List<CardModificationInfo>();
            }
            cardInfo.Mods.Add(brokenMod);
        }

        private static void RemoveRandomAbility(CardInfo cardInfo, CardModificationInfo brokenMod)
        {
            if (cardInfo.Abilities == null || cardInfo.Abilities.Count == 0)
                return;

            // Range's upper bound is exclusive for ints, so the index runs from 0 to Count - 1.
            // The ability is hidden through negateAbilities rather than removed from the card's
            // own list.
            List<Ability> availableAbilities = new List<Ability>(cardInfo.Abilities);
            if (availableAbilities.Count == 0) return;

            Ability chosenAbility = availableAbilities[UnityEngine.Random.Range(0, availableAbilities.Count)];
            brokenMod.negateAbilities = new List<Ability>();
            brokenMod.negateAbilities.Add(chosenAbility);
        }

        /// <summary>
        /// Matches by internal card name and skips empty slots and cards without info; returns
        /// false when there is no hand instance.
        /// </summary>
        internal static bool HasBrokenPeltInHand()
        {
            if (PlayerHand.Instance == null) return false;
            foreach (var card in PlayerHand.Instance.CardsInHand)
            {
                if (card == null || card.Info == null) continue;
                if (card.Info.name == BrokenPeltName)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Same scan as above for the Holy pelt; HolyPeltName must match the name HolyPelt
        /// registers.
        /// </summary>
        internal static bool HasHolyPeltInHand()
        {
            if (PlayerHand.Instance == null) return false;
            foreach (var card in PlayerHand.Instance.CardsInHand)
            {
                if (card == null || card.Info == null) continue;
                if (card.Info.name == HolyPeltName)
                    return true;
            }
            return false;
        }
    }
}
