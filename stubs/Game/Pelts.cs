// Stand-in for the card game's pelt shops: the trapper sells pelts (each with a price tag, and the
// skinning knife), the trader takes each pelt in the deck for one of the cards it offers.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace DiskCardGame
{
    public partial class SelectableCard : Card { }

    public partial class GenericMainInputInteractable : ManagedBehaviour
    {
        public bool Enabled { get; private set; } = true;
        public void SetEnabled(bool enabled) => Enabled = enabled;
    }

    public partial class TradePeltsNodeData : SpecialNodeData { }
    public partial class BuyPeltsNodeData : SpecialNodeData { }

    /// <summary>The stand-in's own table of pelts for the trapper and the trader; the modding library adds its pelts here.</summary>
    public abstract partial class TraderPelt
    {
        public static readonly List<TraderPelt> All = new List<TraderPelt>();
        public List<string> TraderLines { get; } = new List<string>();
        public abstract string PeltCardName { get; }
        public abstract int TrapperPrice { get; }
        public abstract bool SoldByTrapper { get; }
        public abstract List<CardInfo> TradeChoices();
        public abstract void ModifyChoice(CardInfo card);
    }

    public partial class BuyPeltsSequencer : Singleton<BuyPeltsSequencer>
    {
        private Texture[] pricetagTextures = Enumerable.Range(0, 21).Select(i => (Texture)new Texture2D(1, 1) { name = i.ToString() }).ToArray();
        private GameObject pricetagPrefab;
        private GameObject knife;
        private GenericMainInputInteractable knifeInteractable;
        public const int KnifePrice = 7;
        /// <summary>The pelts laid out at this visit, and the one the player bought.</summary>
        public List<SelectableCard> PeltsOffered { get; } = new List<SelectableCard>();
        public CardInfo Bought { get; private set; }
        public bool KnifeShown => knife.activeSelf && knifeInteractable.Enabled;

        private void Awake()
        {
            pricetagPrefab = new GameObject("pricetag");
            pricetagPrefab.AddComponent<Renderer>();
            knife = new GameObject("knife");
            knifeInteractable = knife.AddComponent<GenericMainInputInteractable>();
        }

        public IEnumerator BuyPelts()
        {
            PeltsOffered.Clear();
            Bought = null;
            knife.SetActive(true);
            knifeInteractable.SetEnabled(true);
            var prices = new List<int>();
            foreach (var pelt in TraderPelt.All.Where(p => p.SoldByTrapper))
            {
                var card = new GameObject(pelt.PeltCardName).AddComponent<SelectableCard>();
                card.SetInfo(CardLoader.GetCardByName(pelt.PeltCardName));
                AddPricetagToCard(card, pelt.TrapperPrice, PeltsOffered.Count * 0.1f);
                PeltsOffered.Add(card);
                prices.Add(pelt.TrapperPrice);
            }
            yield return new WaitForSeconds(0.25f);
            // The player buys the first pelt the run's teeth pay for.
            int index = prices.FindIndex(p => p <= RunState.Run.currency);
            if (index >= 0)
            {
                RunState.Run.currency -= prices[index];
                Bought = PeltsOffered[index].Info;
                RunState.Run.playerDeck.AddCard(CardLoader.GetCardByName(Bought.name));
            }
        }

        /// <summary>Hangs a price tag showing the price on the card.</summary>
        private void AddPricetagToCard(SelectableCard card, int price, float tweenDelay)
        {
            var tag = Object.Instantiate(pricetagPrefab);
            tag.name = "pricetag";
            tag.transform.SetParent(card.transform);
            tag.GetComponentInChildren<Renderer>().material.mainTexture = pricetagTextures[price];
        }

        /// <summary>The player buys the skinning knife.</summary>
        private void OnPurchaseKnifePressed()
        {
            if (RunState.Run.currency < KnifePrice) return;
            RunState.Run.currency -= KnifePrice;
            RunState.Run.consumables.Add("SkinningKnife");
        }
    }

    public partial class TradePeltsSequencer : Singleton<TradePeltsSequencer>
    {
        /// <summary>The cards offered for each pelt traded at this visit, the first of each taken.</summary>
        public List<List<CardInfo>> Offers { get; } = new List<List<CardInfo>>();

        public IEnumerator TradePelts()
        {
            Offers.Clear();
            var deck = RunState.Run.playerDeck;
            int seed = SaveManager.SaveFile.GetCurrentRandomSeed();
            foreach (var peltCard in deck.Cards.ToList())
            {
                var pelt = TraderPelt.All.FirstOrDefault(p => p.PeltCardName == peltCard.name);
                if (pelt == null) continue;
                foreach (var line in pelt.TraderLines)
                    yield return Singleton<TextDisplayer>.Instance.ShowUntilInput(line);
                var choices = pelt.TradeChoices();
                var offer = new List<CardInfo>();
                while (offer.Count < 4 && choices.Count > 0)
                {
                    var card = choices[SeededRandom.Range(0, choices.Count, seed++)];
                    choices.Remove(card);
                    card = (CardInfo)card.Clone();
                    pelt.ModifyChoice(card);
                    offer.Add(card);
                }
                Offers.Add(offer);
                if (offer.Count == 0) continue;
                // The player takes the first card offered for the pelt.
                deck.RemoveCard(peltCard);
                deck.AddCard(offer[0]);
            }
        }
    }
}
