// Stand-in for the card game's reward node after a boss (choose a rare card): the node's data, its
// sequencer with the box the choices come out of and the deck pile, and the cards the player clicks.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DiskCardGame
{
    public partial class ChooseRareCardNodeData : SpecialNodeData { }

    public partial class Part1RareChoiceGenerator : ManagedBehaviour { }

    public partial class SelectableCard
    {
        public Action<SelectableCard> CursorSelectEnded;
        /// <summary>The player clicks the card.</summary>
        public void OnCursorSelectEnd() => CursorSelectEnded?.Invoke(this);
    }

    public partial class CardPile
    {
        private List<Transform> cards = new List<Transform>();

        public void DestroyCardsImmediate()
        {
            foreach (var card in cards) Destroy(card.gameObject);
            cards.Clear();
        }
    }

    /// <summary>A node where the player picks one of the cards laid out.</summary>
    public partial class CardSingleChoicesSequencer : ManagedBehaviour
    {
        protected List<SelectableCard> selectableCards = new List<SelectableCard>();
        protected CardPile deckPile;
        private Vector3 basePosition;
        protected virtual Vector3 CardExaminePosition => basePosition;
    }

    /// <summary>The rare card choice, its box and the generator of its choices.</summary>
    public partial class RareCardChoicesSequencer : CardSingleChoicesSequencer
    {
        private Part1RareChoiceGenerator rareChoiceGenerator;
        private Transform box;

        private void Awake()
        {
            rareChoiceGenerator = gameObject.AddComponent<Part1RareChoiceGenerator>();
            box = new GameObject("box").transform;
            deckPile = gameObject.AddComponent<CardPile>();
        }
    }

    public partial class SpecialNodeHandler
    {
        private RareCardChoicesSequencer rareCardChoiceSequencer;

        private void Awake() => rareCardChoiceSequencer = new GameObject("RareCardChoicesSequencer").AddComponent<RareCardChoicesSequencer>();
    }
}
