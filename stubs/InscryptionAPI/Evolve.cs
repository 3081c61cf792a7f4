// Stand-in for the modding library's card helper that names the card a card evolves into.
using DiskCardGame;

namespace InscryptionAPI.Card
{
    public static partial class CardExtensions
    {
        public static CardInfo SetEvolve(this CardInfo info, CardInfo evolveCard, int numberOfTurns)
        {
            info.evolveParams = new EvolveParams { evolution = evolveCard, turnsToEvolve = numberOfTurns };
            return info;
        }
    }
}
