/*
 * Harmony patches change which slots a card with the sweep ability attacks, and how much damage it
 * deals. When the card's opposing slots are worked out, occupied live enemy slots it cannot attack
 * directly replace the usual targets, and the card is recorded in a shared static set. While the
 * card is in that set, every hit it lands deals exactly one damage. Wrapping SlotAttackSlot
 * removes the card from the set once that attack's enumerator finishes.
 */
using BepInEx;
using HarmonyLib;
using System.Collections;
using System.Collections.Generic;
using DiskCardGame;
using UnityEngine;

namespace GALROVIA.Sweep

{
    public static class SweepRuntime
    {
        /// <summary>
        /// Holds card references, so adding a card twice keeps a single entry.
        /// </summary>
        public static HashSet<PlayableCard> ActiveSweepAttackers = new HashSet<PlayableCard>();
    }

    // 1) Добавляем “боковые” слоты как цели
    [HarmonyPatch(typeof(PlayableCard), "GetOpposingSlots")]
    public static class SweepTargetPatch
    {
        public static void Postfix(PlayableCard __instance, ref List<CardSlot> __result)
        {
            if (__instance == null)
                return;

            if (!__instance.HasAbility(SweepAPI.ability.Id))
                return;

            var boardManager = BoardManager.Instance;
            if (boardManager == null)
                return;

            // An opponent-owned attacker targets the player's slots, and a player card targets the
            // opponent's slots.
            List<CardSlot> enemySlots =
                __instance.OpponentCard
                    ? boardManager.PlayerSlotsCopy
                    : boardManager.OpponentSlotsCopy;

            List<CardSlot> sideSlots = new List<CardSlot>();

            foreach (var slot in enemySlots)
            {
                if (slot == null || slot.Card == null)
                    continue;

                if (slot.Card.Dead)
                    continue;

                // If no slot qualifies, __result keeps the game's list and the card is not
                // flagged, so its damage stays normal.
                if (!__instance.CanAttackDirectly(slot))
                    sideSlots.Add(slot);
            }

            if (sideSlots.Count > 0)
            {
                __result = sideSlots;
                SweepRuntime.ActiveSweepAttackers.Add(__instance);
            }
        }
    }

    // 2) Форсим 1 урон для sweep-атакующих
    [HarmonyPatch(typeof(PlayableCard), "TakeDamage")]
    public static class SweepDamagePatch
    {
        public static void Prefix(
            PlayableCard __instance,
            ref int damage,
            PlayableCard attacker
        )
        {
            if (attacker == null)
                return;

            if (SweepRuntime.ActiveSweepAttackers.Contains(attacker))
            {
                // Replaces the incoming value whatever it is, so a hit of zero also becomes one.
                damage = 1;
            }
        }
    }

    // 3) Очистка после атаки (чтобы не залипало навсегда)
    [HarmonyPatch(typeof(CombatPhaseManager), "SlotAttackSlot")]
    public static class SweepCleanupPatch
    {
        /// <summary>
        /// SlotAttackSlot may be a coroutine, so this postfix wraps the enumerator and the card
        /// leaves the set only after the attack has run; this removal is the only one.
        /// </summary>
        public static void Postfix(CardSlot attackingSlot, ref IEnumerator __result)
        {
            if (attackingSlot == null || attackingSlot.Card == null)
                return;

            __result = RemoveAfter(__result, attackingSlot.Card);
        }

        private static IEnumerator RemoveAfter(IEnumerator original, PlayableCard card)
        {
            try
            {
                // A null original yields nothing, but finally still removes the card, also when
                // the wrapper is disposed early.
                while (original != null && original.MoveNext())
                    yield return original.Current;
            }
            finally
            {
                SweepRuntime.ActiveSweepAttackers.Remove(card);
            }
        }
    }
}
