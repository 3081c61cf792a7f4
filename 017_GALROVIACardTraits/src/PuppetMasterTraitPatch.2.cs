using System.Collections;
using HarmonyLib;
using UnityEngine;

namespace GALROVIA.CardTraits;

/// <summary>
/// PuppetMaster trait: if this card dies, all cards owned by it are killed too.
/// Triggered from Die patch with Prefix so trigger dialogue appears before puppet deaths.
/// </summary>
[HarmonyPatch(typeof(DiskCardGame.PlayableCard), "Die")]
public static class PuppetMasterTraitPatch
{
    /// <summary>
    /// Set only while KillPuppets is killing puppets, so a puppet that is itself a puppet master
    /// does not start another chain from this patch.
    /// </summary>
    private static bool killingPuppets;

    public static void Prefix(DiskCardGame.PlayableCard __instance)
    {
        if (killingPuppets) return;
        if (__instance == null) return;
        if (!CardTraitHelper.HasTrait(__instance, CardTrait.PuppetMaster)) return;
        if (Puppet.PuppetHelper.GetPuppets(__instance).Count == 0) return;

        __instance.StartCoroutine(KillPuppets(__instance));
    }

    private static IEnumerator KillPuppets(DiskCardGame.PlayableCard master)
    {
        if (master == null) yield break;

        // Copy the puppet list before yielding, since puppet deaths and the dialogue can change
        // what GetPuppets returns.
        var puppets = new System.Collections.Generic.List<DiskCardGame.PlayableCard>(Puppet.PuppetHelper.GetPuppets(master));
        if (puppets.Count == 0) yield break;

        // The dialogue runs before any puppet dies, so it appears first.
        yield return CardTraitDialogueManager.TryTrigger(master);

        killingPuppets = true;
        try
        {
            foreach (var puppet in puppets)
            {
                if (puppet == null) continue;
                if (puppet.Dead) continue;

                puppet.Die(false, master, true);
                yield return new WaitForSeconds(0.1f);
            }
        }
        finally
        {
            // Cleared in finally so an interrupted coroutine does not leave later Die calls
            // ignored.
            killingPuppets = false;
        }
    }
}
