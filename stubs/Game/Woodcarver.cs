// Stand-in for the card game's woodcarver: the totem pieces it offers, bottoms from the sigils the player has learned.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace DiskCardGame
{
    public partial class BuildTotemNodeData : SpecialNodeData { }

    public partial class BuildTotemSequencer : Singleton<BuildTotemSequencer>
    {
        /// <summary>The woodcarver's node: the totem pieces are chosen with the run's seed and offered.</summary>
        public IEnumerator BuildTotem(BuildTotemNodeData nodeData)
        {
            GenerateTotemChoices(SaveManager.SaveFile.GetCurrentRandomSeed());
            yield break;
        }

        /// <summary>The sigils offered as totem bottoms.</summary>
        public List<Ability> BottomChoices { get; } = new List<Ability>();

        /// <summary>Up to three learned modular sigils, drawn with the seed.</summary>
        private void GenerateTotemChoices(int randomSeed)
        {
            BottomChoices.Clear();
            var learned = ProgressionData.Data.learnedAbilities.Where(a => AbilitiesUtil.GetInfo(a)?.metaCategories.Contains(AbilityMetaCategory.Part1Modular) ?? false).ToList();
            while (BottomChoices.Count < 3 && learned.Count > 0)
            {
                var pick = learned[SeededRandom.Range(0, learned.Count, randomSeed++)];
                learned.Remove(pick);
                BottomChoices.Add(pick);
            }
        }
    }
}
