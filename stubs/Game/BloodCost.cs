// Stand-in for the card game's blood cost of a card in play: its card's cost, changed by its mods and temporary mods.
using System.Linq;
using UnityEngine;

namespace DiskCardGame
{
    public partial class PlayableCard
    {
        public int BloodCost() => Mathf.Max(0, Info.BloodCost + Info.Mods.Concat(TemporaryMods).Sum(m => m.bloodCostAdjustment));
    }
}
