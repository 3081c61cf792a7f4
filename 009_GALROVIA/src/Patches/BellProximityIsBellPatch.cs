/*
 * Makes BellProximity's bell test inside GetStatValues also count a card whose Info.name is
 * GALROVIA_BELL_TOES; a true result, a null card or a null Info is left as it is.
 */
using DiskCardGame;
using HarmonyLib;
using UnityEngine;

namespace GALROVIA.Patches
{
    [HarmonyPatch(typeof(BellProximity), "<GetStatValues>g__IsBell|2_0")]
    public static class BellProximityIsBellPatch
    {
        [HarmonyPostfix]
        private static void Postfix(PlayableCard card, ref bool __result)
        {
            if (__result || card == null || card.Info == null)
                return;

            if (card.Info.name == "GALROVIA_BELL_TOES")
            {
                __result = true;
            }
        }
    }
}
