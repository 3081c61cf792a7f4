// Stand-in for the modding library's pelts: a new pelt card that the trader takes for the cards it
// offers (changed as the pelt says), and that the trapper may sell.
using System;
using System.Collections.Generic;
using System.Linq;
using DiskCardGame;

namespace InscryptionAPI.Pelts
{
    public static partial class PeltManager
    {
        public class PeltData : TraderPelt
        {
            public string pluginGuid;
            public string peltCardName;
            public string peltTierName;
            public bool isSoldByTrapper = true;
            public Func<List<CardInfo>> CardChoices;
            public int baseBuyPrice;
            public int baseSellPrice;
            public int minTraderDifficulty;
            public Action<CardInfo> ModifyCardChoiceAtTrader;

            public int BuyPrice => baseBuyPrice;
            public override string PeltCardName => peltCardName;
            public override int TrapperPrice => BuyPrice;
            public override bool SoldByTrapper => isSoldByTrapper;
            public override List<CardInfo> TradeChoices() => CardChoices?.Invoke() ?? new List<CardInfo>();
            public override void ModifyChoice(CardInfo card) => ModifyCardChoiceAtTrader?.Invoke(card);
        }

        public static readonly List<PeltData> AllNewPelts = new List<PeltData>();

        public static PeltData New(string modGUID, CardInfo peltCard, Func<List<CardInfo>> getAvailableCards, int buyPrice, int sellPrice, int minTraderDifficulty)
        {
            var pelt = new PeltData
            {
                pluginGuid = modGUID, peltCardName = peltCard.name, CardChoices = getAvailableCards,
                baseBuyPrice = buyPrice, baseSellPrice = sellPrice, minTraderDifficulty = minTraderDifficulty
            };
            AllNewPelts.Add(pelt);
            TraderPelt.All.Add(pelt);
            return pelt;
        }

        public static List<PeltData> AllPeltsAvailableAtTrader() => AllNewPelts.ToList();
    }
}

namespace InscryptionAPI.Pelts.Extensions
{
    public static partial class PeltExtensions
    {
        /// <summary>Sets how the trader changes each card it offers for this pelt.</summary>
        public static PeltManager.PeltData SetModifyCardChoiceAtTrader(this PeltManager.PeltData pelt, Action<CardInfo> modify)
        {
            pelt.ModifyCardChoiceAtTrader = modify;
            return pelt;
        }
    }
}
