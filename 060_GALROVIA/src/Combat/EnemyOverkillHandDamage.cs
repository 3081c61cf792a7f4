/*
 * Makes overkill damage from opponent-side attackers hit the first card in the player's hand
 * instead of going through the game's normal overkill step. The DealOverkillDamage prefix swaps in
 * a coroutine from EnemyOverkillHandResolver. That coroutine turns the camera to the board view,
 * passes the card to HandDamageResolver.Deal, and then shows a one-time dialogue line. Deal adds
 * the damage to the card and either plays hit reactions or runs a death sequence that removes the
 * card from the hand. A separate patch on PlayableCard.Die points a dying hand card's private slot
 * at the first player slot, and clears it afterwards if the card is still in hand.
 */
using System.Collections;
using System.Reflection;
using DiskCardGame;
using HarmonyLib;
using GALROVIA.Dialogue;
using UnityEngine;

namespace GALROVIA.Combat {
    [HarmonyPatch(typeof(CombatPhaseManager), "DealOverkillDamage")]
    public static class EnemyOverkillHandDamagePatch {
        /// <summary>
        /// Returning true lets the original overkill logic run, and returning false with __result
        /// set replaces it. Zero or negative damage, a missing slot, or a player-side attacker all
        /// fall through to the original.
        /// </summary>
        public static bool Prefix(int damage, CardSlot attackingSlot, CardSlot opposingSlot, ref IEnumerator __result) {
            if (damage <= 0) return true;
            if (attackingSlot == null) return true;
            if (attackingSlot.IsPlayerSlot) return true;

            __result = EnemyOverkillHandResolver.Resolve(damage, attackingSlot.Card);
            return false;
        }
    }

    public static class EnemyOverkillHandResolver {
        public static IEnumerator Resolve(int damage, PlayableCard attacker) {
            PlayerHand hand = PlayerHand.Instance;
            // The original method has already been skipped at this point, so with an empty hand
            // this overkill damage is simply dropped.
            if (hand == null || hand.CardsInHand.Count == 0) yield break;

            // Only the first card in the hand list is hit, and any damage beyond its health is not
            // carried on to other cards.
            PlayableCard card = hand.CardsInHand[0];
            if (card == null) yield break;

            if (ViewManager.Instance != null && BoardManager.Instance != null) {
                ViewManager.Instance.SwitchToView(BoardManager.Instance.DefaultView, false, false);
                // The 0.3 second wait gives the camera switch time to happen before the damage
                // plays.
                yield return new WaitForSeconds(0.3f);
            }

            yield return HandDamageResolver.Deal(card, damage, attacker);
            yield return SigilDialogueAPI.ShowFirstTime(
                "EnemyOverkillHandDamage",
                "Surprised? My overkill damage can reach your hand now. Be careful with your first card.",
                card);
        }
    }

    public static class HandDamageResolver {
        public static IEnumerator Deal(PlayableCard card, int damage, PlayableCard attacker) {
            if (card == null) yield break;

            // Health is read after this addition, so it already reflects the overkill just
            // applied.
            card.Status.damageTaken += damage;
            if (card.Health > 0) {
                if (card.Anim != null) card.Anim.PlayHitAnimation();
                if (card.TriggerHandler.RespondsToTrigger(Trigger.TakeDamage, attacker)) {
                    yield return card.TriggerHandler.OnTrigger(Trigger.TakeDamage, attacker);
                }
                yield break;
            }

            // Dead is set before the animation and triggers run, so code reached from them sees
            // the card as dead.
            card.Dead = true;
            if (card.Anim != null) {
                card.Anim.PlayDeathAnimation(true);
                yield return new WaitForSeconds(1f);
            }

            BoardManager board = BoardManager.Instance;
            if (ResourcesManager.Instance != null && board != null && board.PlayerSlotsCopy.Count > 0) {
                // One bone is granted, tied to the first player slot because a card in hand has no
                // slot of its own.
                yield return ResourcesManager.Instance.AddBones(1, board.PlayerSlotsCopy[0]);
            }
            // The same argument array shape, false plus the attacker, is used for the check and
            // for the call.
            if (card.TriggerHandler.RespondsToTrigger(Trigger.Die, new object[] { false, attacker })) {
                yield return card.TriggerHandler.OnTrigger(Trigger.Die, new object[] { false, attacker });
            }
            if (GlobalTriggerHandler.Instance != null) {
                // Other cards are notified with the dying card and with the first player slot as
                // its slot argument.
                yield return GlobalTriggerHandler.Instance.TriggerAll(
                    Trigger.OtherCardDie,
                    false,
                    new object[] { card, board.PlayerSlotsCopy[0], true, attacker });
            }

            PlayerHand hand = PlayerHand.Instance;
            if (hand != null) {
                // The card leaves the hand list before its GameObject is destroyed, so the hand
                // never holds a destroyed card.
                hand.CardsInHand.Remove(card);
            }
            Object.Destroy(card.gameObject);
        }
    }

    [HarmonyPatch(typeof(PlayableCard), "Die")]
    public static class HandDeathSlotWrapper {
        /// <summary>
        /// This is a reflection handle to PlayableCard's non-public slot field. If the lookup
        /// fails, both hooks return without doing anything.
        /// </summary>
        private static FieldInfo slotField =
            typeof(PlayableCard).GetField("slot", BindingFlags.Instance | BindingFlags.NonPublic);

        /// <summary>
        /// The prefix acts only on cards currently in the player's hand. It gives such a card the
        /// first player slot so that Die code reading the slot finds one.
        /// </summary>
        public static void Prefix(PlayableCard __instance, ref CardSlot __state) {
            __state = null;
            if (__instance == null || slotField == null) return;

            PlayerHand hand = PlayerHand.Instance;
            if (hand == null || !hand.CardsInHand.Contains(__instance)) return;

            BoardManager board = BoardManager.Instance;
            if (board == null || board.PlayerSlotsCopy.Count == 0) return;

            __state = null;
            slotField.SetValue(__instance, board.PlayerSlotsCopy[0]);
        }

        /// <summary>
        /// Die returns a coroutine, so the slot is cleared by wrapping the returned enumerator
        /// rather than right away.
        /// </summary>
        public static void Postfix(PlayableCard __instance, CardSlot __state, ref IEnumerator __result) {
            if (__instance == null || slotField == null) return;

            __result = ClearSlotAfter(__result, __instance);
        }

        /// <summary>
        /// This forwards every value the original Die coroutine yields. After that finishes, it
        /// resets the slot to null, but only if the card is still listed in the hand.
        /// </summary>
        private static IEnumerator ClearSlotAfter(IEnumerator inner, PlayableCard card) {
            while (inner != null && inner.MoveNext()) yield return inner.Current;
            PlayerHand hand = PlayerHand.Instance;
            if (hand != null && hand.CardsInHand.Contains(card)) {
                slotField.SetValue(card, null);
            }
        }
    }
}
