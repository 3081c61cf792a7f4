/*
 * Harmony postfix on CombatPhaseManager.SlotAttackSlot that grants Flying for the length of one
 * attack. MarkFlyingStrikeAttack spends a card's charge and records the card in a shared static
 * set; when SlotAttackSlot next returns for that card as attacker, the postfix removes the card
 * from the set and wraps the returned coroutine. The wrapper adds a Flying mod tagged with a fixed
 * singletonId, forwards every step of the original attack, and in a finally block removes mods
 * carrying that tag along with the hidden Flying entry.
 */
using System.Collections;
using System.Collections.Generic;

using DiskCardGame;

using HarmonyLib;

using InscryptionAPI.Card;

using UnityEngine;

namespace GALROVIA.FlyingStrike
{
    [HarmonyPatch(
        typeof(CombatPhaseManager),
        "SlotAttackSlot"
    )]
    public static class FlyingStrikePatch
    {
        /// <summary>
        /// Tag used to find and remove only the mods this patch adds.
        /// </summary>
        private const string FLYING_STRIKE_MOD_ID =
            "GALROVIA_FlyingStrike_TemporaryFlying";

        /// <summary>
        /// Cards that were marked but whose attack hasn't been wrapped yet; the HashSet keeps one
        /// entry even if a card is marked twice.
        /// </summary>
        private static readonly HashSet<PlayableCard> pendingFlyingAttacks =
            new HashSet<PlayableCard>();
        [HarmonyPostfix]
        private static void Postfix(
            CardSlot attackingSlot,
            CardSlot opposingSlot,
            float waitAfter,
            ref IEnumerator __result
        )
        {
            if (attackingSlot == null || attackingSlot.Card == null)
            {
                return;
            }

            PlayableCard card = attackingSlot.Card;

            // Unmarked attackers keep the original routine untouched.
            if (!pendingFlyingAttacks.Contains(card))
            {
                return;
            }

            // Removing the entry first means one mark yields at most one wrapped attack.
            pendingFlyingAttacks.Remove(card);

            // The coroutine is swapped as SlotAttackSlot returns, before its caller iterates it,
            // so Flying is added ahead of the attack's first step.
            __result = ExecuteFlyingStrikeAttack(
                __result,
                card
            );
        }
        public static void MarkFlyingStrikeAttack(
            PlayableCard card,
            CardSlot targetSlot
        )
        {
            if (card == null)
            {
                return;
            }

            FlyingStrikeBehaviour behaviour = card.GetComponent<FlyingStrikeBehaviour>();

            if (behaviour == null)
            {
                return;
            }

            // With no charge left, the card isn't added to the set and attacks without Flying.
            if (!behaviour.HasCharge())
            {
                return;
            }

            behaviour.ConsumeCharge();

            pendingFlyingAttacks.Add(card);
        }

        private static IEnumerator ExecuteFlyingStrikeAttack(
            IEnumerator originalRoutine,
            PlayableCard card
        )
        {
            // A card that already has Flying gets no mod, so nothing is removed afterwards and its
            // own Flying is kept.
            bool alreadyFlying = card.HasAbility(
                Ability.Flying
            );

            bool addedFlying = false;

            try
            {
                if (!alreadyFlying && !card.Dead)
                {
                    CardModificationInfo mod =
                        new CardModificationInfo(
                            Ability.Flying
                        );

                    mod.singletonId =
                        FLYING_STRIKE_MOD_ID;

                    if (card.Status != null &&
                        !card.Status.hiddenAbilities.Contains(
                            Ability.Flying
                        ))
                    {
                        card.Status.hiddenAbilities.Add(
                            Ability.Flying
                        );
                    }

                    card.AddTemporaryMod(mod);

                    addedFlying = true;
                }

                if (originalRoutine != null)
                {
                    while (
                        originalRoutine.MoveNext()
                    )
                    {
                        // Yielding each Current passes the original attack's steps through in
                        // order to whatever runs the coroutine.
                        yield return originalRoutine.Current;
                    }
                }
            }
            finally
            {
                // A finally block in an iterator runs when the loop ends, on an exception, or when
                // the enumerator is disposed early, so the mod is cleaned up on each of these
                // paths.
                if (addedFlying && card != null)
                {
                    RemoveFlyingMod(card);
                }
            }
        }

        private static void RemoveFlyingMod(
            PlayableCard card
        )
        {
            if (card == null)
            {
                return;
            }

            List<CardModificationInfo> allMods =
                card.AllCardModificationInfos();

            foreach (
                CardModificationInfo existingMod
                in allMods
            )
            {
                if (existingMod != null &&
                    existingMod.singletonId ==
                        FLYING_STRIKE_MOD_ID)
                {
                    card.RemoveCardModificationInfo(
                        existingMod,
                        true
                    );
                }
            }

            if (card.Status != null)
            {
                // List.Remove drops one Flying entry, matching the single entry added before the
                // attack.
                card.Status.hiddenAbilities.Remove(
                    Ability.Flying
                );
            }
        }
    }
}
