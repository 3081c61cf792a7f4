// Stand-in for the card game's card data used by the trader and the run: card categories, temples,
// modifications that rename or negate, localized names, and the unlocked cards of a category.
using System.Collections.Generic;
using System.Linq;

namespace DiskCardGame
{
    public enum CardMetaCategory { ChoiceNode, TraderOffer, Rare, GBCPack, GBCPlayable, AscensionUnlock, Part3Random }
    public enum CardTemple { Nature, Undead, Tech, Wizard }
    public enum Trait { None, Terrain, Pelt, Goat, Ant, KillsSurvivors, Giant }

    public partial class CardModificationInfo
    {
        public List<Ability> negateAbilities = new List<Ability>();
        public string nameReplacement;
    }

    public partial class CardInfo
    {
        public List<CardMetaCategory> metaCategories = new List<CardMetaCategory>();
        public CardTemple temple;
        public List<Trait> traits = new List<Trait>();

        public string DisplayedNameLocalized => Localization.Translate(DisplayedNameEnglish);
        public bool HasTrait(Trait trait) => traits.Contains(trait);
        public bool HasAbility(Ability ability) => Abilities.Contains(ability);
    }

    public static partial class CardLoader
    {
        /// <summary>Every card is unlocked here: the cards of that category and temple, as copies.</summary>
        public static List<CardInfo> GetUnlockedCards(CardMetaCategory category, CardTemple temple) =>
            AllData.Where(c => c.metaCategories.Contains(category) && c.temple == temple).Select(c => (CardInfo)c.Clone()).ToList();
    }
}
