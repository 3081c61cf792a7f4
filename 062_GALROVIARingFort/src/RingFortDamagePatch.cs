/*
 * Reduces incoming damage by one, but only for the card that RingFortPatch picked as the target of
 * the current attack. The first such reduction can also start the sigil's first-time dialogue.
 */
using DiskCardGame;
using HarmonyLib;
using UnityEngine;

namespace GALROVIA.RingFort
{
    [HarmonyPatch(typeof(PlayableCard), "TakeDamage")]
    public class RingFortDamagePatch
    {
        public static void Prefix(
            PlayableCard __instance,
            ref int damage
        )
        {
            if (__instance == null) return;

            // Only the card stored by the slot redirect qualifies. Other damage to a Ring Fort
            // card passes through unchanged.
            if (__instance == RingFortPatch.redirectedCard)
            {
                int oldDamage = damage;

                // For example, 3 damage becomes 2, and 0 stays 0 instead of going negative.
                damage = Mathf.Max(0, damage - 1);

                // The dialogue is considered only when something was actually absorbed, meaning
                // the original damage was at least 1.
                if (oldDamage > damage)
                {
                    if (!GALROVIA.Dialogue.SigilDialogueSaveData.HasTriggered("RingFort"))
                    {
                        RingFortBehaviour ringFort = __instance.GetComponent<RingFortBehaviour>();

                        if (ringFort != null)
                        {
                            // The coroutine runs on the card itself, so this prefix does not wait
                            // for it.
                            __instance.StartCoroutine(ringFort.TriggerFirstDialogue());
                        }
                    }
                }
            }
        }
    }
}
