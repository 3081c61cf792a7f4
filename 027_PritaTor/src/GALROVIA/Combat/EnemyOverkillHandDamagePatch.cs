/*
 * While the overkill punishment challenge is active, overkill damage from an enemy card attacking
 * a player slot is dealt to the first card in the player's hand instead of going through the
 * game's normal overkill handling. The prefix hands the game a replacement coroutine from
 * EnemyOverkillHandResolver, which moves the camera to the board, has HandDamageResolver apply the
 * damage, triggers, death animation, bone and removal, and then shows a first-time line of
 * dialogue. HandDeathSlotWrapper also patches PlayableCard.Die so a card that dies while in hand
 * has the first player slot as its slot during Die and loses it afterwards.
 */
using System.Collections;
using DiskCardGame;
using HarmonyLib;
using GALROVIA.RedirectStrike;
using GALROVIA.Dialogue;
using PritaTor;
using UnityEngine;

namespace GALROVIA.Combat {
    /// <summary>
    /// Targets a private method by its string name, so the patch applies only if a method with that
    /// name exists.
    /// </summary>
    [HarmonyPatch(typeof(CombatPhaseManager), "DealOverkillDamage")]
    public static class EnemyOverkillHandDamagePatch {
        public static bool Prefix(int damage, CardSlot attackingSlot, CardSlot opposingSlot, ref IEnumerator __result) {
            // Only non-zero damage from an enemy card against a player slot is handled here;
            // anything else keeps the game's normal overkill.
            if (damage <= 0 || attackingSlot == null || attackingSlot.Card == null || attackingSlot.IsPlayerSlot || opposingSlot == null || !opposingSlot.IsPlayerSlot) {
                return true;
            }

            // Redirect Strike has priority.
            if (attackingSlot.Card.HasAbility(RedirectStrikeAPI.ability.Id)) {
                return true;
            }

            bool active = false;
            // Any exception while reading the challenge state, such as missing save data, counts
            // as the challenge being off.
            try {
                active = AscensionSaveData.Data.ChallengeIsActive(ChallengeRegistry.OverkillPunishmentChallengeType);
            } catch {
                active = false;
            }

            if (!active) {
                return true;
            }

            ChallengeActivationUI.TryShowActivation(ChallengeRegistry.OverkillPunishmentChallengeType);
            __result = EnemyOverkillHandResolver.Resolve(damage, attackingSlot.Card);
            return false;
        }
    }
    public static class EnemyOverkillHandResolver {
        public static IEnumerator Resolve(int damage, PlayableCard attacker) {
            PlayerHand hand = Singleton<PlayerHand>.Instance;
            // An empty hand takes no damage here, and since the original method was skipped, the
            // overkill is not dealt anywhere.
            if (hand == null || hand.CardsInHand.Count == 0) {
                yield break;
            }

            // Index 0 is the card that gets hit, which is the card the dialogue warns about.
            PlayableCard card = hand.CardsInHand[0];
            if (card == null) {
                yield break;
            }

            // Always play this inside the Board Phase visual layout.
            if (ViewManager.Instance != null && BoardManager.Instance != null) {
                ViewManager.Instance.SwitchToView(BoardManager.Instance.DefaultView);
                yield return new WaitForSeconds(0.3f);
            }

            // The damage resolves fully before the dialogue, so a killed card is already removed
            // when the line appears.
            yield return HandDamageResolver.Deal(card, damage, attacker);
            yield return SigilDialogueAPI.ShowFirstTime("EnemyOverkillHandDamage", "Surprised? My overkill damage can reach your hand now. Be careful with your first card.", card);
        }
    }
    [HarmonyPatch(typeof(PlayableCard), "Die")]
    public static class HandDeathSlotWrapper {
        private static readonly System.Reflection.FieldInfo slotField =
            typeof(PlayableCard).GetField("slot", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);

        /// <summary>
        /// A card dying in hand has no board slot, so the first player slot is written into its
        /// private slot field for Die to use; cards not in hand, an empty board or a missing field
        /// leave things unchanged.
        /// </summary>
        public static void Prefix(PlayableCard __instance, ref CardSlot __state) {
            __state = null;
            if (__instance == null || slotField == null) {
                return;
            }

            PlayerHand hand = Singleton<PlayerHand>.Instance;
            if (hand == null || !hand.CardsInHand.Contains(__instance)) {
                return;
            }

            BoardManager board = Singleton<BoardManager>.Instance;
            if (board == null || board.PlayerSlotsCopy.Count == 0) {
                return;
            }

            __state = null;
            slotField.SetValue(__instance, board.PlayerSlotsCopy[0]);
        }

        /// <summary>
        /// The temporary slot is cleared once Die has run, and only if the card is still in hand,
        /// so a card already placed on the board keeps its real slot.
        /// </summary>
        public static void Postfix(PlayableCard __instance, CardSlot __state, ref IEnumerator __result) {
            if (__instance == null || slotField == null) {
                return;
            }

            // Every Die call is wrapped, but the slot is cleared only for cards that are still in
            // hand when the coroutine ends.
            __result = ClearSlotAfter(__result, __instance);
        }

        /// <summary>
        /// Runs Die's coroutine to its end first, so the temporary slot stays set for all of Die's
        /// steps.
        /// </summary>
        private static IEnumerator ClearSlotAfter(IEnumerator inner, PlayableCard card) {
            while (inner != null && inner.MoveNext()) yield return inner.Current;
            PlayerHand hand = Singleton<PlayerHand>.Instance;
            if (hand != null && hand.CardsInHand.Contains(card)) {
                slotField.SetValue(card, null);
            }
        }
    }

    public static class HandDamageResolver {
        /// <summary>
        /// Works on the card directly and never places it on the board, so all bookkeeping a board
        /// death would do is repeated here by hand.
        /// </summary>
        public static IEnumerator Deal(PlayableCard card, int damage, PlayableCard attacker) {
            if (card == null) {
                yield break;
            }

            // The damage is added to damageTaken, and Health is then read to decide between a hit
            // and a death.
            card.Status.damageTaken += damage;

            if (card.TriggerHandler.RespondsToTrigger(Trigger.TakeDamage, new object[] { attacker })) {
                yield return card.TriggerHandler.OnTrigger(Trigger.TakeDamage, new object[] { attacker });
            }

            // A card that survives only plays its hit animation and stays in hand.
            if (card.Health > 0) {
                if (card.Anim != null) {
                    card.Anim.PlayHitAnimation();
                }
                yield break;
            }

            card.Dead = true;

            if (card.Anim != null) {
                card.Anim.PlayDeathAnimation(true);
                yield return new WaitForSeconds(1f);
            }

            BoardManager board = Singleton<BoardManager>.Instance;
            if (Singleton<ResourcesManager>.Instance != null && board != null && board.PlayerSlotsCopy.Count > 0) {
                // One bone is granted, using the first player slot as the location since a hand
                // card has no slot of its own.
                yield return Singleton<ResourcesManager>.Instance.AddBones(1, board.PlayerSlotsCopy[0]);
            }

            // The card's own Die trigger gets false and the attacker, and other cards then see it
            // through OtherCardDie with the first player slot given as its slot.
            if (card.TriggerHandler.RespondsToTrigger(Trigger.Die, new object[] { false, attacker })) {
                yield return card.TriggerHandler.OnTrigger(Trigger.Die, new object[] { false, attacker });
            }

            if (Singleton<GlobalTriggerHandler>.Instance != null) {
                yield return Singleton<GlobalTriggerHandler>.Instance.TriggerAll(
                    Trigger.OtherCardDie,
                    false,
                    new object[] { card, board.PlayerSlotsCopy[0], true, attacker }
                );
            }

            // The card is taken out of the hand list before its GameObject is destroyed.
            PlayerHand hand = Singleton<PlayerHand>.Instance;
            if (hand != null) {
                hand.CardsInHand.Remove(card);
            }

            Object.Destroy(card.gameObject);
        }
    }
}
