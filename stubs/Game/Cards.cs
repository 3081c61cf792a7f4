// Stand-in for the card game's card data: card info, modifications, and the loader of cards by name.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace DiskCardGame
{
    public partial class CardModificationInfo
    {
        public int attackAdjustment;
        public int healthAdjustment;
        public List<Ability> abilities = new List<Ability>();
        public CardModificationInfo() { }
        public CardModificationInfo(Ability ability) { abilities.Add(ability); }
        public CardModificationInfo(int attackAdjustment, int healthAdjustment)
        {
            this.attackAdjustment = attackAdjustment;
            this.healthAdjustment = healthAdjustment;
        }
    }

    public partial class CardInfo : ScriptableObject
    {
        public string displayedName;
        public int baseAttack;
        public int baseHealth;
        public int cost;
        public int bonesCost;
        public List<Ability> abilities = new List<Ability>();
        private List<CardModificationInfo> mods = new List<CardModificationInfo>();
        internal Dictionary<string, string> extendedProperties = new Dictionary<string, string>();

        public List<CardModificationInfo> Mods { get => mods; set => mods = value; }
        public string DisplayedNameEnglish => Mods.LastOrDefault(m => !string.IsNullOrEmpty(m.nameReplacement))?.nameReplacement ?? displayedName;
        public int Attack => baseAttack + Mods.Sum(m => m.attackAdjustment);
        public int Health => baseHealth + Mods.Sum(m => m.healthAdjustment);
        public List<Ability> Abilities => abilities.Concat(Mods.SelectMany(m => m.abilities)).Where(a => !Mods.Any(m => m.negateAbilities.Contains(a))).ToList();
        public int BloodCost => cost;
        public int BonesCost => Mathf.Max(0, bonesCost + Mods.Sum(m => m.bonesCostAdjustment));

        public object Clone()
        {
            var copy = (CardInfo)MemberwiseClone();
            copy.abilities = new List<Ability>(abilities);
            copy.traits = new List<Trait>(traits);
            copy.tribes = new List<Tribe>(tribes);
            copy.specialAbilities = new List<SpecialTriggeredAbility>(specialAbilities);
            copy.mods = new List<CardModificationInfo>(mods);
            copy.extendedProperties = new Dictionary<string, string>(extendedProperties);
            return copy;
        }
    }

    public static partial class CardLoader
    {
        /// <summary>Every card the game knows: the base cards the parts name, and those the modding library adds.</summary>
        public static readonly List<CardInfo> AllData = new List<CardInfo>
        {
            Base("Squirrel", 0, 1, tribes: Tribe.Squirrel),
            Base("Bullfrog", 1, 2, cost: 1, categories: new[] { CardMetaCategory.ChoiceNode, CardMetaCategory.TraderOffer, CardMetaCategory.GBCPack }, tribes: Tribe.Reptile),
            Base("Bee", 1, 1, tribes: Tribe.Insect),
            Base("Ant", 1, 1, tribes: Tribe.Insect),
            Base("FieldMouse", 1, 1),
            Base("RatKing", 1, 1),
            Base("PackRat", 1, 1),
            Base("PeltHare", 0, 1),
            Base("Tadpole", 0, 1, tribes: Tribe.Reptile),
            Base("Skeleton", 1, 1),
            Base("Beehive", 0, 2, tribes: Tribe.Insect),
            Base("Skink", 1, 2, tribes: Tribe.Reptile),
            Base("Adder", 1, 1, tribes: Tribe.Reptile),
            Base("ElkCub", 1, 1, tribes: Tribe.Hooved),
            Base("Bull", 3, 2, tribes: Tribe.Hooved),
            Base("Cat", 0, 1),
            Base("Lammergeier", 3, 4, tribes: Tribe.Bird),
            Base("Mantis", 1, 1, tribes: Tribe.Insect),
            Base("SquirrelBall", 0, 1, tribes: Tribe.Squirrel),
            Base("SquidCards", 1, 1),
            Base("Cockroach", 1, 1, tribes: Tribe.Insect),
            Base("DausBell", 0, 1),
            Base("Tail", 0, 2),
            With(Base("Daus", 2, 2), SpecialTriggeredAbility.Daus),
            With(Base("SquidBell", 0, 2), SpecialTriggeredAbility.BellProximity, SpecialStatIcon.Bell),
            Base("DeadTree", 0, 3),
            Base("Stump", 0, 3),
            Base("Tree", 0, 3),
            Base("Tree_Hologram", 0, 3),
            Base("Tree_SnowCovered", 0, 3),
            Base("BaitBucket", 0, 1),
            Base("Otter", 1, 1),
            Base("Kraken", 1, 1),
            Base("Shark", 1, 1),
            Base("Hodag", 1, 1),
        };

        /// <summary>
        /// Cards built here have no sigils, no traits and no cost unless one is given. So the Adder
        /// and Skink, which cost blood and carry sigils in the game, are free and plain here.
        /// </summary>
        private static CardInfo Base(string name, int attack, int health, int cost = 0, int bones = 0, CardMetaCategory[] categories = null, params Tribe[] tribes) => new CardInfo
        {
            name = name, displayedName = name, baseAttack = attack, baseHealth = health, cost = cost, bonesCost = bones,
            tribes = new List<Tribe>(tribes),
            metaCategories = new List<CardMetaCategory>(categories ?? new CardMetaCategory[0])
        };

        public static CardInfo GetCardByName(string name)
        {
            var info = AllData.FirstOrDefault(c => c.name == name);
            return info == null ? null : (CardInfo)info.Clone();
        }
    }
}
