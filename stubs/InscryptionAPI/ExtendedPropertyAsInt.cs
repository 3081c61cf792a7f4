// Stand-in for the modding library's reading of a card's extended property as a whole number.
using DiskCardGame;

namespace InscryptionAPI.Card
{
    public static partial class CardExtensions
    {
        /// <summary>The property's value as an int; null when it is missing or not a whole number.</summary>
        public static int? GetExtendedPropertyAsInt(this CardInfo info, string propertyName) =>
            int.TryParse(info.GetExtendedProperty(propertyName), out int value) ? value : null;
    }
}
