/*
 * Adjusts a card's passive attack buff when nearby cards carry the sigil. Each neighbour with both
 * BuffNeighbours and the sigil adds one, and an opposing card with BuffEnemy and the sigil adds
 * one. An opposing card with DebuffEnemy and the sigil subtracts one, unless this card has
 * MadeOfStone.
 */
using HarmonyLib;
using DiskCardGame;
using UnityEngine;

namespace GALROVIA.WolfJackal
{
    [HarmonyPatch(
        typeof(PlayableCard),
        "GetPassiveAttackBuffs"
    )]
    public static class WolfAndJackalPassiveBuffPatch
    {
        [HarmonyPostfix]
        public static void Postfix(
            PlayableCard __instance,
            ref int __result
        )
        {
            if (__instance == null)
                return;

            if (!__instance.OnBoard)
                return;

            // Net change to the buff. For example, two qualifying neighbours plus a debuffing
            // opponent give 2 − 1 = +1.
            int bonus = 0;

            // Only the neighbour's own sigils count here, not this card's.
            foreach (CardSlot slot in
                Singleton<BoardManager>.Instance
                .GetAdjacentSlots(__instance.Slot))
            {
                if (slot.Card == null)
                    continue;

                if (slot.Card.HasAbility(Ability.BuffNeighbours) && WolfAndJackalTriggerAPI.HasWolfAndWarg(slot.Card))
                {
                    bonus++;
                }
            }

            CardSlot opposing =
                __instance.Slot.opposingSlot;

            if (opposing != null &&
                opposing.Card != null)
            {
                PlayableCard target =
                    opposing.Card;

                if (target.HasAbility(Ability.BuffEnemy) && WolfAndJackalTriggerAPI.HasWolfAndWarg(target))
                {
                    // BOOST
                    bonus++;
                }
                if (target.HasAbility(Ability.DebuffEnemy) && WolfAndJackalTriggerAPI.HasWolfAndWarg(target))
                {
                    // MadeOfStone is immune
                    if (!__instance.HasAbility(Ability.MadeOfStone))
                    {
                        bonus--;
                    }
                }
            }

            if (bonus != 0)
            {
                __result += bonus;
            }
        }
    }
}
