/*
 * Registers the Holy pelt with the trader through the pelt API. It buys for 11, sells for 1,
 * appears from trader difficulty 4 and is sold by the trapper. It trades for unlocked
 * Nature-temple cards of the GBCPack category, and a trader dialogue event adds one extra
 * pre-fight line.
 */
using System;
using System.Collections.Generic;
using InscryptionAPI.Dialogue;
using InscryptionAPI.Pelts;
using DiskCardGame;

namespace GALROVIA.Pelt
{
    /// <summary>
    /// 神圣皮毛
    /// </summary>
    public static class HolyPelt
    {
        private const string HolyPeltName = "GALROVIA_HOLY_PELT";

        public static void Initialize()
        {
            RegisterHolyPelt();
        }

        /// <summary>
        /// 注册神圣皮毛到商人系统
        /// </summary>
        private static void RegisterHolyPelt()
        {
            CardInfo peltCard = CardLoader.GetCardByName(HolyPeltName);

            Func<List<CardInfo>> availableCardsFunc = () =>
            {
                return CardLoader.GetUnlockedCards(CardMetaCategory.GBCPack, CardTemple.Nature);
            };

            var pelt = PeltManager.New(
                modGUID: Plugin.PluginGuid,
                peltCard: peltCard,
                getAvailableCards: availableCardsFunc,
                buyPrice: 11,
                sellPrice: 1,
                minTraderDifficulty: 4
            );

            pelt.peltTierName = "Holy";
            pelt.isSoldByTrapper = true; //可由捕手工具商购买

            DialogueManager.GenerateTraderPeltsEvent(
                modGUID: Plugin.PluginGuid,
                peltData: pelt,
                extraPreFightLines: new List<CustomLine> { "Your creatures have all been driven wild by this." }
            );
        }

        /// <summary>
        /// Reads the buy price from the registered pelt entry matched by card name, and returns 11,
        /// the registration price, when no entry is found.
        /// </summary>
        private static int GetHolyPeltPrice(SelectableCard card)
        {
            var holyPelt = PeltManager.AllPeltsAvailableAtTrader().Find(x => x != null && x.peltCardName == HolyPeltName);
            if (holyPelt != null)
                return holyPelt.BuyPrice;
            
            return 11;
        }
    }
}
