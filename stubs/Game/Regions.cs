// Stand-in for the card game's map regions that the parts name, each with its terrain (the terrain cards
// carry the Terrain trait, the Tree Reach), and the base cards that the parts' encounters name, with plain stats.
using System.Collections.Generic;
using System.Linq;

namespace DiskCardGame
{
    public partial class RegionData
    {
        /// <summary>The map's regions.</summary>
        public static List<RegionData> Regions { get; set; } = new List<RegionData>
        {
            Region("Forest", "Tree", "Stump"), Region("Wetlands", "DeadTree", "Stump"), Region("Alpine", "Tree_SnowCovered", "Stump"),
        };

        private static RegionData Region(string name, params string[] terrain) =>
            new RegionData { name = name, terrainCards = new List<string>(terrain).ConvertAll(CardLoader.GetCardByName) };
    }

    public static partial class CardLoader
    {
        static CardLoader()
        {
            foreach (var terrain in AllData.Where(c => new[] { "Tree", "Stump", "DeadTree", "Tree_SnowCovered" }.Contains(c.name)))
                terrain.traits.Add(Trait.Terrain);
            AllData.Find(c => c.name == "Tree").abilities.Add(Ability.Reach);
            AllData.AddRange(new[]
            {
                Base("Rabbit", 0, 1), Base("WolfCub", 1, 1, tribes: Tribe.Canine), Base("Wolf", 3, 2, tribes: Tribe.Canine),
                Base("DireWolfCub", 1, 3, tribes: Tribe.Canine), Base("Alpha", 1, 2, tribes: Tribe.Canine), Base("Mole", 0, 4),
                Base("MoleMan", 0, 6), Base("AntQueen", 0, 3, tribes: Tribe.Insect), Base("Porcupine", 1, 2),
                Base("Elk", 2, 4, tribes: Tribe.Hooved), Base("Pronghorn", 1, 3, tribes: Tribe.Hooved), Base("Raven", 2, 3, tribes: Tribe.Bird),
                Base("RavenEgg", 0, 2, tribes: Tribe.Bird), Base("Sparrow", 1, 2, tribes: Tribe.Bird), Base("Kingfisher", 1, 1, tribes: Tribe.Bird),
            });
        }
    }
}
