/*
 * Registers a "Sweep" ability through the Inscryption API and turns a carrier's normal single-lane
 * attack into a hit on every living enemy card. Init has to run first, because SweepBehaviour and
 * the Harmony prefix both read the Id from the stored ability. The prefix on
 * CombatPhaseManager.SlotAttackSequence checks that the attacking card has Sweep and that at least
 * one living enemy exists. If both hold, it hands SweepAttack's coroutine to the game and skips
 * the original sequence. Otherwise the normal attack runs.
 */
using System.Collections.Generic;
using DiskCardGame;
using InscryptionAPI.Card;
using InscryptionAPI.Helpers;
using UnityEngine;

namespace GALROVIA.Sweep
{
    public static class SweepAPI
    {
        /// <summary>
        /// Assigned by Init and read by SweepBehaviour and SweepPatch, so it stays null until Init
        /// has run.
        /// </summary>
        public static AbilityManager.FullAbility ability;

        public static void Init()
        {
            var info = ScriptableObject.CreateInstance<AbilityInfo>();
            info.name = "Sweep";
            info.rulebookName = "Sweep";
            info.metaCategories = new System.Collections.Generic.List<AbilityMetaCategory>
            {
                AbilityMetaCategory.Part1Rulebook,
                AbilityMetaCategory.Part1Modular
            };
            info.powerLevel = 5;
            info.opponentUsable = true;

            Texture icon = TextureHelper.GetImageAsTexture("GalroVia_Sweep.png", FilterMode.Point);

            // Looks up rulebookDescription as a non-public instance field; if the lookup finds
            // nothing, the ability is registered without a description.
            var descField = typeof(AbilityInfo).GetField(
                "rulebookDescription",
                System.Reflection.BindingFlags.Instance |
                System.Reflection.BindingFlags.NonPublic);
            if (descField != null)
                descField.SetValue(info, "When [creature] attacks, it deals 1 damage to all enemy creatures.");

            // The returned FullAbility supplies the Id that the behaviour and the prefix compare
            // against.
            ability = AbilityManager.Add("GALROVIA", info, typeof(SweepBehaviour), icon);
        }
    }

    public class SweepBehaviour : AbilityBehaviour
    {
        public override Ability Ability => SweepAPI.ability.Id;
    }

    [HarmonyLib.HarmonyPatch(
        typeof(DiskCardGame.CombatPhaseManager),
        "SlotAttackSequence",
        new System.Type[] { typeof(DiskCardGame.CardSlot) })]
    public static class SweepPatch
    {
        // In a Harmony prefix, returning true lets the original SlotAttackSequence run, and
        // returning false skips it so that the game uses __result instead.
        public static bool Prefix(
            DiskCardGame.CardSlot slot,
            ref System.Collections.IEnumerator __result)
        {
            if (slot == null) return true;
            if (slot.Card == null) return true;

            var attacker = slot.Card;
            if (attacker == null) return true;
            if (attacker.Dead) return true;
            if (!attacker.HasAbility(SweepAPI.ability.Id)) return true;

            var board = Singleton<DiskCardGame.BoardManager>.Instance;
            if (board == null) return true;

            // The enemy row depends on the owner: an opponent's card sweeps the player's slots,
            // and a player's card sweeps the opponent's slots.
            List<DiskCardGame.CardSlot> enemySlots = attacker.OpponentCard
                ? board.PlayerSlotsCopy
                : board.OpponentSlotsCopy;

            if (enemySlots == null) return true;

            // With no living enemy, the prefix returns true and the original sequence handles the
            // attack unchanged.
            bool hasTarget = false;
            foreach (var s in enemySlots)
            {
                if (s == null) continue;
                if (s.Card == null) continue;
                if (s.Card.Dead) continue;
                hasTarget = true;
                break;
            }

            if (!hasTarget) return true;

            __result = SweepAttack(attacker, enemySlots);
            return false;
        }

        private static System.Collections.IEnumerator SweepAttack(
            DiskCardGame.PlayableCard attacker,
            List<DiskCardGame.CardSlot> enemySlots)
        {
            // Rechecked because the coroutine runs later than the prefix, and by then the attacker
            // may have died or left its slot.
            if (attacker == null) yield break;
            if (attacker.Dead) yield break;
            if (attacker.Slot == null) yield break;

            var board = Singleton<DiskCardGame.BoardManager>.Instance;
            if (board == null) yield break;

            var view = Singleton<DiskCardGame.ViewManager>.Instance;
            if (view != null)
            {
                view.SwitchToView(board.CombatView, false, false);
                view.Controller.LockState = DiskCardGame.ViewLockState.Locked;
            }

            // The lunge aims at the first living enemy in list order; for example, with living
            // enemies in slots 1 and 3, it points at slot 1 while both take damage.
            DiskCardGame.CardSlot animationTarget = null;
            foreach (var enemySlot in enemySlots)
            {
                if (enemySlot == null) continue;
                if (enemySlot.Card == null) continue;
                if (enemySlot.Card.Dead) continue;
                animationTarget = enemySlot;
                break;
            }

            if (animationTarget == null) yield break;

            attacker.Anim.PlayAttackAnimation(
                attacker.IsFlyingAttackingReach(),
                animationTarget,
                null);

            // After 0.07 seconds the lunge is frozen mid-swing, so the pose holds while every hit
            // resolves.
            yield return new WaitForSeconds(0.07f);
            attacker.Anim.SetAnimationPaused(true);

            foreach (var enemySlot in enemySlots)
            {
                if (enemySlot == null) continue;
                if (enemySlot.Card == null) continue;

                var target = enemySlot.Card;
                if (target == null) continue;
                if (target.Dead) continue;

                var triggerHandler = Singleton<DiskCardGame.GlobalTriggerHandler>.Instance;
                if (triggerHandler != null)
                {
                    // The SlotTargetedForAttack triggers are awaited before the damage, so cards
                    // reacting to the target act first.
                    yield return triggerHandler.TriggerCardsOnBoard(
                        DiskCardGame.Trigger.SlotTargetedForAttack,
                        false,
                        new object[] { target });
                }

                // Rechecked because a trigger response can kill the target before the hit lands.
                if (target != null && !target.Dead)
                {
                    // Each living enemy takes 1 damage with the attacker as source; for example,
                    // three living enemies take 3 damage in total.
                    yield return target.TakeDamage(1, attacker);
                }

                // If a reaction killed the attacker, the remaining enemies are not hit.
                if (attacker == null) yield break;
                if (attacker.Dead) yield break;
            }

            if (attacker != null && attacker.Anim != null)
                attacker.Anim.SetAnimationPaused(false);

            yield return new WaitForSeconds(0.05f);
        }
    }
}
