using HarmonyLib;
using DiskCardGame;

namespace GALROVIA.Patches
{
    [HarmonyPatch(typeof(Opponent), nameof(Opponent.CanOfferSurrender))]
    public static class MosquitoPreventSurrenderPatch
    {
        /// <summary>
        /// This overrides any earlier result, so the GALROVIA_BATTLE_MOSQUITO opponent never offers
        /// surrender.
        /// </summary>
        [HarmonyPostfix]
        public static void Postfix(Opponent __instance, ref bool __result)
        {
            if (__instance == null) return;
            if (__instance.Blueprint == null) return;
            if (__instance.Blueprint.name == "GALROVIA_BATTLE_MOSQUITO")
            {
                __result = false;
            }
        }
    }
}
