/*
 * Holds a shared set of cards marked as having wind flying added, with a null-safe membership
 * check and a method that empties the set.
 */
using System.Collections.Generic;
using DiskCardGame;

namespace GALROVIA.WindsBlessing;

public static class WindBlessingFlyingManager
{
    public static HashSet<PlayableCard> AddingWindFlying =
        new HashSet<PlayableCard>();

    public static bool IsAddingWindFlying(PlayableCard card)
    {
        if (card == null)
            return false;

        return AddingWindFlying.Contains(card);
    }

    public static void ClearAdding()
    {
        AddingWindFlying.Clear();
    }
}
