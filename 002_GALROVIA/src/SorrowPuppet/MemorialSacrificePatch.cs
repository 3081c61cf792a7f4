/*
 * Prefix on PlayableCard.Sacrifice that runs before the sacrifice and calls OnSacrificeExecuted on
 * the MemorialBehaviour of every living, on-board card in any slot, so each such card is notified
 * of every sacrifice on either side.
 */
using DiskCardGame;
using HarmonyLib;

namespace GALROVIA.SorrowPuppet
{
    [HarmonyPatch(typeof(PlayableCard), "Sacrifice")]
    public static class MemorialSacrificePatch
    {
        public static void Prefix(PlayableCard __instance)
        {
            if (__instance == null)
                return;

            BoardManager boardManager = Singleton<BoardManager>.Instance;
            if (boardManager == null)
                return;

            // Empty slots, dead cards and cards without a MemorialBehaviour component are skipped.
            foreach (CardSlot slot in boardManager.AllSlots)
            {
                if (slot == null)
                    continue;

                PlayableCard memorial = slot.Card;

                if (memorial == null)
                    continue;

                if (!memorial.OnBoard)
                    continue;

                if (memorial.Dead)
                    continue;

                MemorialBehaviour behaviour =
                    memorial.GetComponent<MemorialBehaviour>();

                if (behaviour == null)
                    continue;

                behaviour.OnSacrificeExecuted();
            }
        }
    }
}
