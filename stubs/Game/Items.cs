// Stand-in for the card game's items: the slots for the run's consumables, the unlocked consumables, and the
// items on the table.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace DiskCardGame
{
    public partial class RunState
    {
        public int MaxConsumables => 3;
    }

    public partial class ConsumableItemData : ScriptableObject { }

    public static partial class ItemsUtil
    {
        /// <summary>The consumables the parts name, all unlocked here.</summary>
        public static readonly List<ConsumableItemData> AllConsumables =
            new[] { "SquirrelBottle", "GooBottle", "SpecialDagger" }.Select(n => new ConsumableItemData { name = n }).ToList();

        public static ConsumableItemData GetRandomUnlockedConsumable(int randomSeed) =>
            AllConsumables[SeededRandom.Range(0, AllConsumables.Count, randomSeed)];
    }

    /// <summary>The items on the table; nothing is drawn here, so updating them shows nothing.</summary>
    public partial class ItemsManager : Singleton<ItemsManager>
    {
        public void UpdateItems(bool skipDestroyAnimation = false) { }
    }
}
