/*
 * After a card's upkeep, strips its Wind, then refreshes and redraws it.
 */
using DiskCardGame;
using HarmonyLib;

namespace GALROVIA.Blessing
{
    [HarmonyPatch(typeof(PlayableCard), "OnUpkeep")]
    public static class WindBlessingUpkeepPatch
    {
        public static void Postfix(
            PlayableCard __instance,
            bool playerUpkeep)
        {
            if (__instance == null)
                return;

            // Continues only when OpponentCard equals playerUpkeep; a card with OpponentCard false
            // is cleared only when playerUpkeep is false.
            if (__instance.OpponentCard != playerUpkeep)
                return;

            if (!WindBlessingRuntime.HasWind(__instance))
                return;

            WindBlessingRuntime.Remove(__instance);
            __instance.UpdateFaceUpOnBoardEffects();
            __instance.RenderCard();
        }
    }
}
