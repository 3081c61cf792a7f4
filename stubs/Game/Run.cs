// Stand-in for the card game's run: the player's deck and teeth for the run, and the map's special nodes,
// each started through the special node handler and run by its sequencer.
using System.Collections.Generic;
using System.Linq;

namespace DiskCardGame
{
    public partial class DeckInfo
    {
        public List<CardInfo> Cards { get; } = new List<CardInfo>();
        public void AddCard(CardInfo card) => Cards.Add(card);
        public void RemoveCard(CardInfo card) => Cards.Remove(card);
        public void ModifyCard(CardInfo card, CardModificationInfo mod) => card.Mods.Add(mod);
    }

    public partial class RunState
    {
        public static RunState Run { get; set; } = new RunState();
        public DeckInfo playerDeck = new DeckInfo();
        public int currency;
        public List<string> consumables = new List<string>();
    }

    public partial class SpecialNodeData { }

    public partial class SpecialNodeHandler : Singleton<SpecialNodeHandler>
    {
        /// <summary>Starts the sequence of the node's kind.</summary>
        public void StartSpecialNodeSequence(SpecialNodeData nodeData)
        {
            var routine = StartSequence(nodeData);
            if (routine != null) StartCoroutine(ThenMoveSeedOn(routine));
        }

        /// <summary>The node's sequence, then the run's seed moves on, so the next node draws anew.</summary>
        private System.Collections.IEnumerator ThenMoveSeedOn(System.Collections.IEnumerator sequence)
        {
            yield return sequence;
            SaveManager.SaveFile.NextRandomSeed();
        }

        private System.Collections.IEnumerator StartSequence(SpecialNodeData nodeData) => nodeData switch
        {
            TradePeltsNodeData _ => Singleton<TradePeltsSequencer>.Instance.TradePelts(),
            BuyPeltsNodeData _ => Singleton<BuyPeltsSequencer>.Instance.BuyPelts(),
            BuildTotemNodeData data => Singleton<BuildTotemSequencer>.Instance.BuildTotem(data),
            CardStatBoostNodeData _ => Singleton<CardStatBoostSequencer>.Instance.StatBoostSequence(),
            GainConsumablesNodeData data => Singleton<GainConsumablesSequencer>.Instance.ReplenishConsumables(data),
            _ => null,
        };
    }
}
