/*
 * Stops any attack from counting as direct while a Ring Fort card occupies the opposing slot.
 */
using DiskCardGame;
using HarmonyLib;
using UnityEngine;

namespace GALROVIA.RingFort
{
    [HarmonyPatch(typeof(PlayableCard), "CanAttackDirectly")]
    public class RingFortDirectAttackPatch
    {
        public static bool Prefix(
            PlayableCard __instance,
            CardSlot opposingSlot,
            ref bool __result
        )
        {
            if (__instance == null) return true;
            if (opposingSlot == null) return true;

            if (opposingSlot.Card != null)
            {
                if (opposingSlot.Card.HasAbility(RingFortAPI.ability.Id))
                {
                    Debug.Log("Ring Fort blocks direct attack");

                    // Returning false skips the original CanAttackDirectly, so the false set here
                    // is the caller's answer. Returning true lets the game decide as usual, for
                    // example when the slot is empty.
                    __result = false;

                    return false;
                }
            }

            return true;
        }
    }
}
