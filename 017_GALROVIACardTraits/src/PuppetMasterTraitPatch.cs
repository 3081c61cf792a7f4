/*
 * When a card with the PuppetMaster trait dies, a Harmony prefix on PlayableCard.Die starts a
 * coroutine on that card. The coroutine plays the master's trait dialogue and then kills each
 * puppet bound to it that is still alive, one at a time with 0.1 seconds between them. While that
 * loop runs, the static killingPuppets flag is set, so any Die call made then, including those on
 * the puppets, skips the prefix and cannot start a nested chain.
 */
using System.Collections;
using System.Collections.Generic;
using DiskCardGame;
using HarmonyLib;
using GALROVIA.Puppet;
using UnityEngine;

namespace GALROVIA.CardTraits
{
    // 傀儡主特性：
    // 当傀儡主死亡时，令它身上绑定的所有傀儡一同死亡。
    //
    // 这是卡牌特性：卡牌内容处理。
    // 监听 PlayableCard.Die(...)，检测死亡卡牌是否拥有 GALROVIA_PuppetMaster 特性。
    [HarmonyPatch(typeof(PlayableCard), nameof(PlayableCard.Die))]
    public static class PuppetMasterTraitPatch
    {
        private static bool killingPuppets;

        public static void Prefix(PlayableCard __instance)
        {
            if (killingPuppets)
            {
                return;
            }

            if (__instance == null)
            {
                return;
            }

            if (!CardTraitHelper.HasTrait(__instance, CardTrait.PuppetMaster))
            {
                return;
            }

            if (PuppetHelper.GetPuppets(__instance).Count == 0)
            {
                return;
            }

            // A prefix cannot yield, so the coroutine is started on the dying card and not
            // awaited; the prefix returns void, so the original Die still runs.
            __instance.StartCoroutine(KillPuppets(__instance));
        }

        private static IEnumerator KillPuppets(PlayableCard master)
        {
            if (master == null)
            {
                yield break;
            }

            // The list is copied, so the loop works on a snapshot even if the puppet bindings
            // change as puppets die.
            List<PlayableCard> puppets = new List<PlayableCard>(PuppetHelper.GetPuppets(master));

            if (puppets.Count == 0)
            {
                yield break;
            }

            // 如果主体卡牌有死亡台词，先触发死亡台词。
            yield return CardTraitDialogueManager.TryTrigger(master);

            // The flag is set only after the dialogue, so Die calls during the dialogue still
            // reach the prefix.
            killingPuppets = true;
            try
            {
                foreach (PlayableCard puppet in puppets)
                {
                    if (puppet == null)
                    {
                        continue;
                    }

                    if (puppet.Dead)
                    {
                        continue;
                    }

                    // The master is passed into each puppet's Die call.
                    yield return puppet.Die(false, master, true);

                    yield return new WaitForSeconds(0.1f);
                }
            }
            finally
            {
                // The finally resets the flag even if a puppet's Die throws, so later deaths are
                // not ignored for good.
                killingPuppets = false;
            }
        }
    }
}
