/*
 * Runs before each slot-to-slot attack and scans the defending side for a card with Ring Fort. It
 * retargets the attack to that card's slot and records the card, so RingFortDamagePatch knows
 * which card may reduce damage.
 */
using DiskCardGame;
using HarmonyLib;
using UnityEngine;
using System.Collections.Generic;

namespace GALROVIA.RingFort
{
    [HarmonyPatch(typeof(CombatPhaseManager), "SlotAttackSlot")]
    public class RingFortPatch
    {
        /// <summary>
        /// Shared with RingFortDamagePatch. It is cleared at the start of every call, before any
        /// early return, so a card from an earlier attack does not keep the reduction.
        /// </summary>
        public static PlayableCard redirectedCard = null;

        public static void Prefix(
            CardSlot attackingSlot,
            ref CardSlot opposingSlot,
            float waitAfter
        )
        {
            redirectedCard = null;

            if (attackingSlot == null) return;
            if (opposingSlot == null) return;
            if (attackingSlot.Card == null) return;

            // Attacks from the player's side search the opponent's slots, and the reverse.
            bool attackerIsPlayer = attackingSlot.IsPlayerSlot;

            List<CardSlot> defenderSlots;

            if (attackerIsPlayer)
            {
                defenderSlots =
                    Singleton<BoardManager>.Instance.OpponentSlotsCopy;
            }
            else
            {
                defenderSlots =
                    Singleton<BoardManager>.Instance.PlayerSlotsCopy;
            }

            foreach (CardSlot slot in defenderSlots)
            {
                if (slot.Card == null) continue;

                // The first Ring Fort card in list order wins, even the card already opposite the
                // attacker.
                if (slot.Card.HasAbility(RingFortAPI.ability.Id))
                {
                    redirectedCard = slot.Card;
                    // Because the parameter is passed by ref, the original SlotAttackSlot attacks
                    // this slot instead of the one it was given.
                    opposingSlot = slot;
                    return;
                }
            }
        }
    }
}
