// Stand-in for the card game's draw piles: the player's deck still to draw from, the pile shown on the
// table, the opening hand a battle starts with, and the draw phase of the player's turn (one card).
using System;
using System.Collections;
using System.Collections.Generic;

namespace DiskCardGame
{
    /// <summary>The cards still to draw, top first.</summary>
    public partial class CardDrawDeck
    {
        public List<CardInfo> Cards { get; } = new List<CardInfo>();
        public int CardsInDeck => Cards.Count;

        public CardInfo Draw(CardInfo specificCard = null)
        {
            CardInfo card = specificCard ?? Cards[0];
            Cards.Remove(card);
            return card;
        }
    }

    /// <summary>The pile of cards on the table; drawing from it shows nothing here.</summary>
    public partial class CardPile : ManagedBehaviour
    {
        public void Draw() { }
    }

    public partial class CardDrawPiles : ManagedBehaviour
    {
        public CardDrawDeck Deck { get; } = new CardDrawDeck();
        public bool Exhausted => Deck.CardsInDeck == 0;

        /// <summary>The draw phase: one card from the deck, none once it is empty.</summary>
        public IEnumerator DrawPhaseSequence()
        {
            if (Exhausted) yield break;
            yield return DrawCardFromDeck();
        }

        /// <summary>The top card (or the one given) into the hand; its Drawn trigger follows.</summary>
        public IEnumerator DrawCardFromDeck(CardInfo specificCard = null, Action<PlayableCard> cardDrawnCallback = null)
        {
            if (Deck.CardsInDeck == 0) yield break;
            PlayableCard card = CardSpawner.SpawnPlayableCard(Deck.Draw(specificCard));
            yield return Singleton<PlayerHand>.Instance.AddCardToHand(card);
            cardDrawnCallback?.Invoke(card);
            if (card.TriggerHandler.RespondsToTrigger(Trigger.Drawn))
                yield return card.TriggerHandler.OnTrigger(Trigger.Drawn);
        }
    }

    public partial class CardDrawPiles3D : CardDrawPiles
    {
        public static CardDrawPiles3D Instance => Singleton<CardDrawPiles3DHolder>.Instance.Piles;
        public CardPile Pile => GetComponent<CardPile>() ?? gameObject.AddComponent<CardPile>();

        /// <summary>A battle's opening hand: three cards from the deck.</summary>
        public IEnumerator DrawOpeningHand()
        {
            for (int i = 0; i < 3; i++)
                yield return DrawCardFromDeck();
        }
    }

    /// <summary>The battle's one set of draw piles, made with the battle's other managers.</summary>
    public partial class CardDrawPiles3DHolder : Singleton<CardDrawPiles3DHolder>
    {
        private CardDrawPiles3D piles;
        public CardDrawPiles3D Piles => piles ??= gameObject.AddComponent<CardDrawPiles3D>();
    }
}
