/*
 * When its card attacks an empty opposing slot, pulls the first defending card able to block and
 * moves it into that slot. RespondsToSlotTargetedForAttack validates the attack and asks
 * FindBlocker for a candidate. OnSlotTargetedForAttack repeats that check, finds the blocker
 * again, animates a lift and a slide, then reassigns the blocker through BoardManager. The blocker
 * is re-checked after each wait, since it may die or lose its slot in between.
 */
using DiskCardGame;
using Pixelplacement;
using System.Collections;
using System.Collections.Generic;
using InscryptionAPI.Card;
using UnityEngine;

namespace GALROVIA.Bait
{
    public class BaitBehaviour : AbilityBehaviour
    {
        public override Ability Ability => BaitAPI.ability.Id;

        public override bool RespondsToSlotTargetedForAttack(CardSlot slot, PlayableCard attacker)
        {
            if (Card == null || Card.Dead || !Card.OnBoard) return false;
            if (Card.Slot == null) return false;
            if (attacker != Card) return false;
            // Only an empty slot on the far side of the board counts; an occupied slot, or one on
            // this card's own side, gets no response.
            if (slot == null || slot.Card != null) return false;
            if (slot.IsPlayerSlot == Card.Slot.IsPlayerSlot) return false;
            bool flying = attacker.HasAbility(Ability.Flying);
            return FindBlocker(flying) != null;
        }

        private PlayableCard FindBlocker(bool flying)
        {
            if (Card == null || Card.Slot == null) return null;
            var bm = Singleton<BoardManager>.Instance;
            if (bm == null) return null;
            // A player-side card searches the opponent slots, and an opponent card searches the
            // player slots; the first match in slot order wins.
            var defendingSlots = Card.OpponentCard ? bm.PlayerSlotsCopy : bm.OpponentSlotsCopy;
            foreach (var slot in defendingSlots)
            {
                if (slot == null || slot.Card == null) continue;
                var candidate = slot.Card;
                if (candidate.Dead || !candidate.OnBoard) continue;
                // A flying attacker can be stopped only by Reach. For example, defenders [plain,
                // Reach] yield the plain card against a normal attacker and the Reach card against
                // a flyer.
                if (flying && !candidate.HasAbility(Ability.Reach)) continue;
                return candidate;
            }
            return null;
        }

        public override IEnumerator OnSlotTargetedForAttack(CardSlot slot, PlayableCard attacker)
        {
            if (!RespondsToSlotTargetedForAttack(slot, attacker)) yield break;
            bool flying = attacker.HasAbility(Ability.Flying);
            var blocker = FindBlocker(flying);
            if (blocker == null || blocker.Slot == null) yield break;

            Singleton<ViewManager>.Instance.SwitchToView(View.Board, false, false);
            yield return new WaitForSeconds(0.05f);

            yield return PreSuccessfulTriggerSequence();

            if (blocker == null || blocker.Dead || blocker.Slot == null) yield break;

            float liftDistance = 2f;
            // The lift goes back for a player-side blocker and forward for an opponent-side one, 2
            // units out and 0.25 up, over 0.15 s.
            Vector3 direction = blocker.Slot.IsPlayerSlot ? Vector3.back : Vector3.forward;
            Tween.Position(blocker.transform, blocker.transform.position + direction * liftDistance + Vector3.up * 0.25f, 0.15f, 0f, Tween.EaseOut);
            yield return new WaitForSeconds(0.15f);

            if (blocker == null || blocker.Dead || blocker.Slot == null) yield break;

            // Only x changes here, lining the lifted card up with the target slot before
            // AssignCardToSlot places it.
            Tween.Position(blocker.transform, new Vector3(slot.transform.position.x, blocker.transform.position.y, blocker.transform.position.z), 0.1f, 0f);
            yield return new WaitForSeconds(0.1f);

            if (blocker == null || blocker.Dead || blocker.Slot == null) yield break;

            yield return Singleton<BoardManager>.Instance.AssignCardToSlot(blocker, slot, 0.1f);
            yield return new WaitForSeconds(0.05f);

            yield return LearnAbility(0f);
        }
    }
}
