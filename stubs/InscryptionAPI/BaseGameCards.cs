// Stand-in for the modding library's list of the game's own cards: the cards themselves, not copies, so a
// change to one stays; and the lookup of a card by name in a list of cards.
using System.Collections.Generic;
using System.Linq;
using DiskCardGame;

namespace InscryptionAPI.Card
{
    public static partial class CardManager
    {
        /// <summary>The cards the game held before the library added any.</summary>
        public static readonly IReadOnlyList<CardInfo> BaseGameCards;

        static CardManager() => BaseGameCards = CardLoader.AllData.ToList();
    }

    public static partial class CardExtensions
    {
        public static CardInfo CardByName(this IEnumerable<CardInfo> cards, string name) => cards.FirstOrDefault(c => c.name == name);
    }
}
