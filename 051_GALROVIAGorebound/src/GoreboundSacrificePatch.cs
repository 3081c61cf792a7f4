/*
 * Runs as a Harmony prefix before every PlayableCard.Sacrifice call. It identifies the card
 * demanding the sacrifice and triggers its Gorebound behaviour with the card being sacrificed.
 */
using DiskCardGame;
using HarmonyLib;
using UnityEngine;

namespace GALROVIA.Gorebound
{
    [HarmonyPatch(typeof(PlayableCard), "Sacrifice")]
    public static class GoreboundSacrificePatch
    {
        public static void Prefix(PlayableCard __instance)
        {
            if (__instance == null)
                return;
            if (BoardManager.Instance == null)
                return;
            PlayableCard demandingCard = BoardManager.Instance.CurrentSacrificeDemandingCard;
            if (demandingCard == null)
                return;
            if (demandingCard == __instance)
                return;
            GoreboundBehaviour behaviour =
                demandingCard.GetComponent<GoreboundBehaviour>();
            if (behaviour == null)
                return;
            // The coroutine is started, not awaited, so Sacrifice continues while the buff plays
            // out.
            demandingCard.StartCoroutine(behaviour.OnSacrifice(__instance));
        }
    }
}
