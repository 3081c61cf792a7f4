// Stand-in for the modding library's card helper that lists the cards beside a slot.
using System.Collections.Generic;
using System.Linq;
using DiskCardGame;

namespace InscryptionAPI.Helpers.Extensions
{
    public static partial class SlotExtensions
    {
        public static List<PlayableCard> GetAdjacentCards(this CardSlot slot) =>
            Singleton<BoardManager>.Instance.GetAdjacentSlots(slot).Where(s => s.Card != null).Select(s => s.Card).ToList();
    }
}
