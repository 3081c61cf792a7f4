/*
 * Prevents each 1-damage hit on its own on-board card and, if the attacker is alive, starts a
 * coroutine dealing 1 damage back. Before striking back it flags the attacker's own
 * ShellDefenseBehaviour, if it has one, so that card absorbs the returned hit without retaliating,
 * which stops two shelled cards from trading damage endlessly.
 */
using System.Collections;
using DiskCardGame;
using InscryptionAPI.Card;
using InscryptionAPI.Triggers;
using UnityEngine;

namespace GALROVIA.ShellDefense
{
    public class ShellDefenseBehaviour : ExtendedAbilityBehaviour, IModifyDamageTaken
    {
        public override Ability Ability => ShellDefenseAPI.ability.Id;

        /// <summary>
        /// Set by the other card just before it strikes back; consumed by this card's next
        /// qualifying hit.
        /// </summary>
        private bool shellDefensePending;

        private bool IsValid()
        {
            return Card != null && Card.OnBoard && !Card.Dead;
        }

        public void MarkShellDefenseDamage()
        {
            shellDefensePending = true;
        }

        private bool IsShellDefenseDamage()
        {
            return shellDefensePending;
        }

        public bool RespondsToModifyDamageTaken(
            PlayableCard card,
            int damage,
            PlayableCard attacker,
            int amount)
        {
            if (!IsValid()) return false;
            if (card != Card) return false;
            if (attacker == null || attacker.Dead) return false;
            // Only exactly 1 damage qualifies; a 2-damage hit passes through unchanged.
            if (damage != 1) return false;

            return true;
        }

        public int OnModifyDamageTaken(
            PlayableCard card,
            int damage,
            PlayableCard attacker,
            int amount)
        {
            if (!IsValid()) return damage;
            if (card != Card) return damage;
            if (damage != 1) return damage;

            // recursion guard
            if (IsShellDefenseDamage())
            {
                // Clearing the flag means only one returned hit is swallowed silently; later
                // 1-damage hits retaliate again.
                shellDefensePending = false;
                return 0;
            }

            if (attacker != null && !attacker.Dead)
            {
                // mark attacker so recursion is blocked
                ShellDefenseBehaviour attackerBehaviour =
                    attacker.GetComponent<ShellDefenseBehaviour>();

                if (attackerBehaviour != null)
                    attackerBehaviour.MarkShellDefenseDamage();

                // TakeDamage is an enumerator, so the return hit has to run as a coroutine rather
                // than inside this method.
                Card.StartCoroutine(DealShellDefenseDamage(attacker));
            }

            // prevent original damage
            return 0;
        }

        private IEnumerator DealShellDefenseDamage(PlayableCard attacker)
        {
            if (attacker == null || attacker.Dead)
                yield break;

            // Passing this card as the attacker lets a shelled attacker see its flag set.
            yield return attacker.TakeDamage(1, Card);
        }

        public int TriggerPriority(
            PlayableCard card,
            int damage,
            PlayableCard attacker)
        {
            // The same priority, 0, is returned for every card and damage amount.
            return 0;
        }
    }
}
