// Stand-in for the card game's slot targeting: the player picks a slot on the board. The stand-in's
// player picks the first valid slot offered.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace DiskCardGame
{
    public enum CursorType { Default, Point, Target, Sacrifice, Place, Scissors, Pickup, Hammer }

    public partial class BoardManager
    {
        public List<CardSlot> AllSlots => AllSlotsCopy;
        public ViewControlMode ChoosingSlotViewMode => ViewControlMode.ChoosingSlot;
        public ViewControlMode DefaultViewMode => ViewControlMode.Default;

        /// <summary>The cursor enters the first valid slot, which is then selected; with none valid, or when cancelled, nothing is.</summary>
        public IEnumerator ChooseTarget(List<CardSlot> allTargets, List<CardSlot> validTargets, Action<CardSlot> targetSelectedCallback,
            Action<CardSlot> invalidTargetCallback, Action<CardSlot> slotCursorEnterCallback, Func<bool> cancelCondition, CursorType cursor = CursorType.Target)
        {
            CardSlot slot = validTargets.FirstOrDefault(s => s != null);
            if (slot == null || (cancelCondition != null && cancelCondition())) yield break;
            slotCursorEnterCallback?.Invoke(slot);
            yield return null;
            targetSelectedCallback?.Invoke(slot);
        }
    }
}
