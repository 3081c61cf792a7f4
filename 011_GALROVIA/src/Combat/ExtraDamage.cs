/*
 * Adds extra direct damage to combat and turns the part of a player hit that overflows the scales
 * into currency. Callers queue damage per side with ExtraDamageQueue.Add, and ResolveAll sums each
 * batch per side and passes it to ExtraDamageResolver. The resolver first flies the weights left
 * by the normal attack onto the scales, then tips the scales and pays out any excess. Harmony
 * patches record the attacker at the start of each slot attack in LastAttackState and correct
 * negative damage in the direct-attack visual for additional attacks. They also replace overkill
 * damage so it uses that recorded attacker, or skip it for protected or merging queued cards.
 */
using HarmonyLib;
using DiskCardGame;
using Pixelplacement;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

namespace GALROVIA.Combat;



public static class ExtraDamageQueue
{
    /// <summary>
    /// Zero or negative damage is dropped here, so every stored entry is positive and HasDamage
    /// reports only real pending damage.
    /// </summary>
    public static void Add(bool playerAttack, int damage)
    {
        if (damage <= 0)
            return;

        damages.Add(new DamageEntry
        {
            playerAttack = playerAttack,
            damage = damage
        });
    }

    public static bool HasDamage()
    {
        return damages.Count > 0;
    }

    private class DamageEntry
    {
        public bool playerAttack;

        public int damage;
    }

    /// <summary>
    /// Shared static queue, filled by Add and emptied by ResolveAll; entries stay here until
    /// ResolveAll drains them.
    /// </summary>
    private static List<DamageEntry> damages =
        new List<DamageEntry>();

    /// <summary>
    /// Each pass copies and clears the queue before yielding, so damage queued while a sequence
    /// plays is handled on the next pass. The loop ends only when a pass finds the queue empty, and
    /// within a pass player damage resolves before opponent damage.
    /// </summary>
    public static IEnumerator ResolveAll()
    {
        while (damages.Count > 0)
        {
            List<DamageEntry> batch =
                new List<DamageEntry>(damages);

            damages.Clear();

            int playerDamage = 0;

            int opponentDamage = 0;

            // Entries are summed per side so a batch plays at most one sequence per side: player
            // 2, opponent 1 and player 3 become playerDamage 5 and opponentDamage 1.
            foreach (DamageEntry entry in batch)
            {
                if (entry.playerAttack)
                {
                    playerDamage += entry.damage;
                }
                else
                {
                    opponentDamage += entry.damage;
                }
            }

            if (playerDamage > 0)
            {
                yield return ExtraDamageResolver.Resolve(
                    true,
                    playerDamage
                );
            }

            if (opponentDamage > 0)
            {
                yield return ExtraDamageResolver.Resolve(
                    false,
                    opponentDamage
                );
            }
        }
    }
}

public static class ExtraDamageResolver
{
    public static IEnumerator Resolve(
        bool playerAttack,
        int damage
    )
    {
        if (damage <= 0)
            yield break;

        yield return new WaitForSeconds(0.4f);
        // The normal attack's weights are moved off first so they are gone before the extra damage
        // is shown.
        yield return MoveOriginalWeights(playerAttack);


        int excessDamage = 0;

        // Only player hits are split: whatever would push Balance past 5 becomes excess. With
        // Balance 3 and damage 4, excess is 3+4-5 = 2, so 2 goes on the scales and 2 becomes
        // coins. With Balance 1 and damage 2 the sum is -2, which is clamped to 0.
        if (playerAttack)
        {
            excessDamage =
                LifeManager.Instance.Balance +
                damage - 5;

            excessDamage =
                Mathf.Max(0, excessDamage);
        }

        int scaleDamage =
            damage - excessDamage;

        // Skipped when the whole hit is excess; for example, Balance 5 and damage 3 give excess 3
        // and scaleDamage 0.
        if (scaleDamage > 0)
        {
            yield return LifeManager.Instance.ShowDamageSequence(
                scaleDamage,
                scaleDamage,
                !playerAttack,
                0f,
                null,
                0f,
                true
            );
        }

        // Stops once either side has reached the 5-point end of the scales, unless the player's hit went past it: the excess
        // always brings the scales to 5, so stopping there too left the coins below never given.
        if (excessDamage == 0 && Mathf.Abs(LifeManager.Instance.Balance) >= 5)
        {
            yield break;
        }

        // Coins are paid only after the scale part has been shown.
        if (excessDamage > 0 && playerAttack)
        {
            yield return ResolveCurrencyGain(
                excessDamage
            );

            yield break;
        }
    }

    /// <summary>
    /// Gives nothing when the opponent still has more than one life, or when the money shortage
    /// challenge is active, in which case only that challenge's activation is shown. If TurnManager
    /// or its opponent is missing, the lives check passes.
    /// </summary>
    public static IEnumerator ResolveCurrencyGain(
        int amount
    )
    {
        if (amount <= 0)
            yield break;

        if (TurnManager.Instance != null &&
            TurnManager.Instance.Opponent != null &&
            TurnManager.Instance.Opponent.NumLives > 1)
        {
            yield break;
        }

        bool moneyShortage = false;
        if (AscensionSaveData.Data != null &&
            AscensionSaveData.Data.ChallengeIsActive(
                PritaTor.ChallengeRegistry.MoneyShortageChallengeType))
        {
            moneyShortage = true;
        }

        if (moneyShortage)
        {
            ChallengeActivationUI.TryShowActivation(
                PritaTor.ChallengeRegistry.MoneyShortageChallengeType);
            yield break;
        }

        // The full amount is added before the animation plays, so the gain counts even if the
        // display is cut short.
        RunState.Run.currency += amount;
        yield return ShowCurrencyGain(amount);
    }

    private static IEnumerator SwitchToCombatView()
    {
        if (ViewManager.Instance == null)
            yield break;

        ViewManager.Instance.SwitchToView(
            BoardManager.Instance.CombatView,
            false,
            false
        );

        yield return new WaitForSeconds(0.1f);
    }

    /// <summary>
    /// The camera only switches when both managers exist. The bowl animates at most 20 coins, so a
    /// gain of 25 adds 25 to currency but shows 20.
    /// </summary>
    private static IEnumerator ShowCurrencyGain(int amount)
    {
        if (ViewManager.Instance != null &&
            BoardManager.Instance != null)
        {
            ViewManager.Instance.SwitchToView(
                BoardManager.Instance.DefaultView,
                false,
                false
            );

            yield return new WaitForSeconds(0.25f);
        }

        if (CurrencyBowl.Instance != null)
        {
            yield return CurrencyBowl.Instance.ShowGain(
                UnityEngine.Mathf.Min(20, amount),
                false,
                false
            );
        }
    }

    /// <summary>
    /// Reads the 3D combat manager's private damageWeights list by reflection. Any missing piece,
    /// such as a non-3D manager, an absent field, an empty list or no 3D scales, silently skips the
    /// animation. A player attack sends the weights to the opponent's side.
    /// </summary>
    private static IEnumerator MoveOriginalWeights(
        bool playerAttack
    )
    {
        CombatPhaseManager3D manager =
            CombatPhaseManager.Instance as CombatPhaseManager3D;

        if (manager == null)
            yield break;

        FieldInfo field =
            typeof(CombatPhaseManager3D).GetField(
                "damageWeights",
                BindingFlags.Instance |
                BindingFlags.NonPublic
            );

        if (field == null)
            yield break;

        List<Transform> weights =
            field.GetValue(manager) as List<Transform>;

        if (weights == null || weights.Count == 0)
            yield break;

        if (LifeManager.Instance.Scales3D == null)
            yield break;

        Vector3 scalePos =
            playerAttack
            ? LifeManager.Instance.Scales3D.OpponentSide
            : LifeManager.Instance.Scales3D.PlayerSide;

        foreach (Transform weight in weights)
        {
            if (weight == null)
                continue;

            Tween.Position(
                weight,
                scalePos,
                0.2f,
                0f,
                Tween.EaseOut
            );

            // The destroy delay matches the 0.2 s tween, so each weight vanishes as it lands; the
            // 0.02 s wait staggers the weights.
            UnityEngine.Object.Destroy(
                weight.gameObject,
                0.2f
            );

            yield return new WaitForSeconds(0.02f);
        }

        // Clearing the manager's own list drops its references to the destroyed weights.
        weights.Clear();

        yield return new WaitForSeconds(0.25f);
    }
}
    [HarmonyPatch]
    public static class ExtraWeightPatch
    {
        /// <summary>
        /// The overload taking two CardSlots and an int is picked explicitly.
        /// </summary>
        private static MethodBase TargetMethod()
        {
            return AccessTools.Method(
                typeof(CombatPhaseManager3D),
                nameof(
                    CombatPhaseManager3D
                        .VisualizeCardAttackingDirectly
                ),
                new[]
                {
                    typeof(CardSlot),
                    typeof(CardSlot),
                    typeof(int)
                }
            );
        }
        [HarmonyPrefix]
        private static void Prefix(
        CardSlot attackingSlot,
        CardSlot targetSlot,
        ref int damage
    )
        {
            // Only additional attacks into an empty target slot are touched. Negative damage is
            // replaced by the attacker's Attack clamped to 0, so -1 with Attack 3 becomes 3, and
            // with no attacking card it becomes 0.
            if (!CustomAttackResolver.IsAdditionalAttack)
                return;

            if (attackingSlot == null ||
                targetSlot == null ||
                targetSlot.Card != null)
            {
                return;
            }

            if (damage < 0)
            {
                damage =
                    attackingSlot.Card != null
                    ? Mathf.Max(
                        0,
                        attackingSlot.Card.Attack
                    )
                    : 0;
            }
        }
    }
    /// <summary>
    /// Holds the attacker recorded at the start of the latest slot attack for OverkillPatch; Start
    /// overwrites both fields and Clear nulls them.
    /// </summary>
    public static class LastAttackState
    {
        public static PlayableCard Attacker;

        public static CardSlot AttackSlot;

        public static void Start(
            PlayableCard attacker,
            CardSlot slot
        )
        {
            Attacker = attacker;
            AttackSlot = slot;
        }

        public static void Clear()
        {
            Attacker = null;
            AttackSlot = null;
        }
    }

[HarmonyPatch(
    typeof(CombatPhaseManager),
    "SlotAttackSequence"
)]
public static class OriginalAttackRecordPatch
{
    /// <summary>
    /// Runs before the game's slot attack sequence; an empty slot leaves the previous record in
    /// place.
    /// </summary>
    [HarmonyPrefix]
    public static void Prefix(
        CardSlot slot
    )
    {
        if (slot == null ||
            slot.Card == null)
        {
            return;
        }

        LastAttackState.Start(
            slot.Card,
            slot
        );
    }
}

[HarmonyPatch(
    typeof(CombatPhaseManager),
    nameof(
        CombatPhaseManager.DealOverkillDamage
    )
)]
public static class OverkillPatch
{
    /// <summary>
    /// Returning true lets the game's own overkill run; returning false skips it, and the caller
    /// gets __result instead. The target is the card queued behind the opposing slot, and with none
    /// queued the original runs.
    /// </summary>
    [HarmonyPrefix]
    public static bool Prefix(
        CombatPhaseManager __instance,
        int damage,
        CardSlot attackingSlot,
        CardSlot opposingSlot,
        ref IEnumerator __result
    )
    {
        if (damage <= 0 ||
            opposingSlot == null)
        {
            return true;
        }

        PlayableCard card =
            BoardManager.Instance.GetCardQueuedForSlot(
                opposingSlot
            );

        if (card == null)
        {
            return true;
        }

        // Protection is used once: the card is removed here, so a later overkill on it goes
        // through.
        if (GALROVIA.Patches.EnemyDrawCreatedCardPatch
                .PendingOverkillProtection
                .Contains(card))
        {
            GALROVIA.Patches.EnemyDrawCreatedCardPatch
                .PendingOverkillProtection
                .Remove(card);

            __result = EmptyRoutine();

            return false;
        }

        // Merging cards skip overkill on every hit and are not removed from the set.
        if (GALROVIA.Patches.EnemyDrawCreatedCardPatch
                .MergingCards
                .Contains(card))
        {
            __result = EmptyRoutine();

            return false;
        }

        PlayableCard attacker =
            LastAttackState.Attacker;

        // With no recorded attacker, the game's own overkill handles the damage.
        if (attacker == null)
        {
            return true;
        }

        __result =
            DealOverkillReplacement(
                card,
                attacker,
                damage
            );

        return false;
    }

    private static IEnumerator EmptyRoutine()
    {
        yield break;
    }

    /// <summary>
    /// Moves the camera to the queue view, then either shows the block for a PreventAttack card and
    /// stops, or runs the pre-overkill step, TakeDamage with the recorded attacker, and the
    /// post-overkill step. The finally block returns to the default view whether the routine
    /// finishes, stops early or is disposed. A null card exits before the view switch.
    /// </summary>
    private static IEnumerator DealOverkillReplacement(
        PlayableCard card,
        PlayableCard attacker,
        int damage
    )
    {
        if (card == null)
            yield break;
        yield return new WaitForSeconds(0.1f);

        ViewManager.Instance.SwitchToView(
            BoardManager.Instance.QueueView,
            false,
            false
        );

        try
        {
            yield return new WaitForSeconds(0.3f);

            if (card.HasAbility(
                    Ability.PreventAttack))
            {
                yield return ShowBlocked(card);
                yield break;
            }

            yield return PreOverkillDamage(card);

            yield return card.TakeDamage(
                damage,
                attacker
            );

            yield return PostOverkillDamage(card);
        }
        finally
        {
            ViewManager.Instance.SwitchToView(
                View.Default,
                false,
                false
            );
        }
    }

    /// <summary>
    /// Invokes the game's private PreOverkillDamage on the current CombatPhaseManager; if the
    /// method is missing or does not return an IEnumerator, the step is skipped.
    /// </summary>
    private static IEnumerator PreOverkillDamage(
        PlayableCard card
    )
    {
        MethodInfo method =
            AccessTools.Method(
                typeof(CombatPhaseManager),
                "PreOverkillDamage"
            );

        if (method == null)
        {
            yield break;
        }

        IEnumerator routine =
            method.Invoke(
                CombatPhaseManager.Instance,
                new object[] { card }
            ) as IEnumerator;

        if (routine != null)
        {
            yield return routine;
        }
    }

    /// <summary>
    /// Same reflection pattern for the game's private post-overkill step.
    /// </summary>
    private static IEnumerator PostOverkillDamage(
        PlayableCard card
    )
    {
        MethodInfo method =
            AccessTools.Method(
                typeof(CombatPhaseManager),
                "PostOverkillDamage"
            );

        if (method == null)
        {
            yield break;
        }

        IEnumerator routine =
            method.Invoke(
                CombatPhaseManager.Instance,
                new object[] { card }
            ) as IEnumerator;

        if (routine != null)
        {
            yield return routine;
        }
    }

    /// <summary>
    /// Same reflection pattern, playing the game's blocked-card display for the queued card.
    /// </summary>
    private static IEnumerator ShowBlocked(
        PlayableCard card
    )
    {
        MethodInfo method =
            AccessTools.Method(
                typeof(CombatPhaseManager),
                "ShowCardBlocked"
            );

        if (method == null)
        {
            yield break;
        }

        IEnumerator routine =
            method.Invoke(
                CombatPhaseManager.Instance,
                new object[] { card }
            ) as IEnumerator;

        if (routine != null)
        {
            yield return routine;
        }
    }
}
