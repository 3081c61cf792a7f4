/*
 * Alters combat for cards with Crimson Rush by patching CombatPhaseManager.SlotAttackSlot. The
 * prefix redirects the attack to the first living creature on the opposing side, in the order the
 * board's slot copy lists them. If the attacker already has kills, the postfix wraps the returned
 * attack coroutine. After the normal attack, the wrapper makes one extra attack per recorded kill,
 * each aimed at the first remaining enemy. The InternalAttack set marks cards inside those extra
 * attacks, so their nested SlotAttackSlot calls are not wrapped again.
 */
using System.Collections;
using System.Collections.Generic;
using DiskCardGame;
using HarmonyLib;

namespace GALROVIA.CrimsonRush
{
    [HarmonyPatch(typeof(CombatPhaseManager), "SlotAttackSlot")]
    public static class CrimsonRushPatch
    {
        /// <summary>
        /// Without this guard, each bonus attack's own postfix would wrap it again and the bonus
        /// attacks would multiply.
        /// </summary>
        private static readonly HashSet<PlayableCard> InternalAttack = new HashSet<PlayableCard>();

        private static void Prefix(CardSlot attackingSlot,ref CardSlot opposingSlot,float waitAfter)
        {
            if (attackingSlot == null)
            {
                return;
            }

            PlayableCard card = attackingSlot.Card;

            if (card == null)
            {
                return;
            }

            if (!card.HasAbility(CrimsonRushAPI.ability.Id))
            {
                return;
            }

            List<CardSlot> opponentSlots;

            if (attackingSlot.IsPlayerSlot)
            {
                opponentSlots = BoardManager.Instance.OpponentSlotsCopy;
            }
            else
            {
                opponentSlots = BoardManager.Instance.PlayerSlotsCopy;
            }

            // If no opposing slot holds a living card, opposingSlot keeps the target the game
            // passed in.
            foreach (CardSlot slot in opponentSlots)
            {
                if (slot == null || slot.Card == null || slot.Card.Dead)
                {
                    continue;
                }

                opposingSlot = slot;
                break;
            }
        }

        private static void Postfix(CardSlot attackingSlot,CardSlot opposingSlot,float waitAfter,ref IEnumerator __result)
        {
            if (attackingSlot == null)
            {
                return;
            }

            PlayableCard attackingCard = attackingSlot.Card;

            if (attackingCard == null)
            {
                return;
            }

            if (InternalAttack.Contains(attackingCard))
            {
                return;
            }

            if (!attackingCard.HasAbility(CrimsonRushAPI.ability.Id))
            {
                return;
            }

            if (attackingCard.Dead)
            {
                return;
            }

            // The tally is read when SlotAttackSlot returns its coroutine, before the attack plays
            // out, so a kill made by this attack only counts toward later attacks.
            int killCount =
                CrimsonRushBehaviour.GetKillCount(attackingCard);

            // A card with no kills yet attacks once, as normal.
            if (killCount <= 0)
            {
                return;
            }

            IEnumerator original = __result;

            __result =
                CrimsonRushAttackRoutine(
                    original,
                    attackingCard,
                    attackingSlot,
                    killCount
                );
        }

        private static IEnumerator CrimsonRushAttackRoutine(
            IEnumerator original,
            PlayableCard attackingCard,
            CardSlot attackingSlot,
            int killCount)
        {
            // Yielding the original enumerator runs the normal attack to completion before any
            // bonus attack begins.
            yield return original;

            if (attackingCard == null ||
                attackingCard.Dead ||
                attackingCard.Slot == null)
            {
                yield break;
            }

            CombatPhaseManager combat =
                CombatPhaseManager.Instance;

            if (combat == null)
            {
                yield break;
            }

            // The count is fixed here, so kills made during the bonus attacks don't add more this
            // turn. For example, a tally of 2 gives up to two extra attacks, cut short if no enemy
            // remains or the card dies or leaves its slot.
            int remaining = killCount;

            while (remaining > 0)
            {
                CardSlot target =
                    FindEnemyCreature(attackingSlot);

                if (target == null)
                {
                    yield break;
                }

                // The card is added just before and removed just after the nested attack, so only
                // that nested call's postfix skips wrapping.
                InternalAttack.Add(attackingCard);

                yield return combat.SlotAttackSlot(attackingSlot, target, 0f);

                InternalAttack.Remove(attackingCard);

                remaining--;

                if (attackingCard == null ||
                    attackingCard.Dead ||
                    attackingCard.Slot == null)
                {
                    yield break;
                }
            }
        }

        /// <summary>
        /// Uses the same scan as the prefix: it returns the first non-null slot holding a living
        /// card, or null when there is none.
        /// </summary>
        private static CardSlot FindEnemyCreature(CardSlot attackingSlot)
        {
            if (attackingSlot == null)
            {
                return null;
            }

            List<CardSlot> opponentSlots;

            if (attackingSlot.IsPlayerSlot)
            {
                opponentSlots = BoardManager.Instance.OpponentSlotsCopy;
            }
            else
            {
                opponentSlots = BoardManager.Instance.PlayerSlotsCopy;
            }

            foreach (CardSlot slot in opponentSlots)
            {
                if (slot == null || slot.Card == null || slot.Card.Dead)
                {
                    continue;
                }

                return slot;
            }

            return null;
        }
    }
}
