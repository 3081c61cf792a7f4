/*
 * Registers a trader pelt built from a card that must already be loaded, and renames each card the
 * trader offers for it to "Pure X". Initialize looks the card up by name and stops with an error
 * if the card is not found. It then creates the pelt with a buy price of 1 and a sell price of 0,
 * keeps it out of the trapper's stock and hands ModifyPureCard to the trader as the callback for
 * each offered card.
 */
using System;
using System.Collections.Generic;
using InscryptionAPI.Pelts;
using InscryptionAPI.Pelts.Extensions;
using DiskCardGame;

namespace GALROVIA.Pelt
{
    /// <summary>
    /// 纯真皮毛: traded at the trader like the Broken Pelt; each card offered for it is renamed "Pure X".
    /// </summary>
    public static class PurePelt
    {
        private const string PurePeltName = "GALROVIA_PURE_PELT";

        private const string PureModificationId = "GALROVIA_PURE_PELT_MOD";

        public static void Initialize()
        {
            // The name must match a card registered elsewhere; if it does not, the pelt is never
            // created.
            CardInfo peltCard = CardLoader.GetCardByName(PurePeltName);
            if (peltCard == null)
            {
                Plugin.Log.LogError("[GALROVIA Pelt] Could not find card: " + PurePeltName);
                return;
            }

            // Passed as a function rather than a list, so the pool of unlocked Nature trader cards
            // is read whenever the pelt manager calls it.
            Func<List<CardInfo>> availableCardsFunc = () =>
                CardLoader.GetUnlockedCards(CardMetaCategory.TraderOffer, CardTemple.Nature);

            var pelt = PeltManager.New(
                modGUID: Plugin.PluginGuid,
                peltCard: peltCard,
                getAvailableCards: availableCardsFunc,
                buyPrice: 1,
                sellPrice: 0,
                minTraderDifficulty: 0
            );

            pelt.isSoldByTrapper = false;
            pelt.peltTierName = "Pure";
            pelt.SetModifyCardChoiceAtTrader(ModifyPureCard);
        }

        private static void ModifyPureCard(CardInfo cardInfo)
        {
            if (cardInfo == null) return;

            // Marks renaming as done: without this check, a card offered twice would read its
            // already replaced name and become "Pure Pure X".
            foreach (var existingMod in cardInfo.Mods)
            {
                if (existingMod != null && existingMod.singletonId == PureModificationId) return;
            }

            string originalName = cardInfo.DisplayedNameLocalized;
            if (string.IsNullOrEmpty(originalName))
            {
                originalName = cardInfo.name;
            }

            CardModificationInfo pureMod = new CardModificationInfo();
            // The template is translated before formatting, so a translation can put the name
            // anywhere in the phrase.
            pureMod.nameReplacement = string.Format(Localization.Translate("Pure {0}"), originalName);
            pureMod.singletonId = PureModificationId;
            cardInfo.Mods.Add(pureMod);
        }
    }
}
