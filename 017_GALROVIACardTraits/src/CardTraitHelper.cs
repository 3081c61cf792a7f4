/*
 * Decides whether a card on the board carries a named trait.
 */
using DiskCardGame;
using InscryptionAPI.Card;

namespace GALROVIA.CardTraits
{
    public static class CardTraitHelper
    {
        /// <summary>
        /// True when the card's extended property for the trait is exactly "true", or when any
        /// permanent mod in Info.Mods or any temporary mod has a singletonId equal to the trait
        /// name. A null card or a null Info gives false.
        /// </summary>
        public static bool HasTrait(
            PlayableCard card,
            string trait)
        {
            if (card == null || card.Info == null)
                return false;

            if (card.Info.GetExtendedProperty(trait) == "true")
                return true;

            foreach (CardModificationInfo mod in card.Info.Mods)
            {
                if (mod.singletonId == trait)
                    return true;
            }

            foreach (CardModificationInfo mod in card.TemporaryMods)
            {
                if (mod.singletonId == trait)
                    return true;
            }

            return false;
        }
    }
}
