// Stand-in for the card game's item slots on the table (using an item ends in its completed activation)
// and the bowl of teeth the run's currency is shown in.
using System.Collections.Generic;
using UnityEngine;

namespace DiskCardGame
{
    public partial class ConsumableItemSlot : ManagedBehaviour
    {
        public ConsumableItemData Item { get; set; }

        /// <summary>The item has been used: it leaves the run's items.</summary>
        public void CompleteItemActivation()
        {
            RunState.Run.consumables.Remove(Item?.name);
        }
    }

    /// <summary>The teeth in the bowl, one weight for each tooth the run holds.</summary>
    public partial class CurrencyBowl : Singleton<CurrencyBowl>
    {
        public List<Rigidbody> TakeWeights(int count)
        {
            var weights = new List<Rigidbody>();
            for (int i = 0; i < count; i++)
                weights.Add(new GameObject("Tooth").AddComponent<Rigidbody>());
            return weights;
        }
    }
}
