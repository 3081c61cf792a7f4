/*
 * Replaces the game's Evolve upkeep for cards with the WeakHatchling trait. Prefix swaps in its
 * own coroutine and returns false, so the original method does not run. The coroutine advances
 * Evolve's private turn counter and redraws the countdown icon. Once the threshold is reached, it
 * adds a +1/+1 temporary mod instead of transforming the card. RemoveEvolve then strips Evolve so
 * it cannot trigger again.
 */
using System.Collections;
using System.Reflection;
using DiskCardGame;
using HarmonyLib;
using UnityEngine;

namespace GALROVIA.CardTraits;

/// <summary>
/// Weak + Hatchling trait behavior:
/// - instead of transforming, gain +1 attack and +1 health and lose Evolve
/// </summary>
[HarmonyPatch(typeof(Evolve), "OnUpkeep")]
public static class WeakHatchlingPatch
{
    /// <summary>
    /// Reference to Evolve's private turn counter, so the replacement coroutine advances the same
    /// count the original method uses.
    /// </summary>
    private static readonly AccessTools.FieldRef<Evolve, int> NumTurnsInPlay =
        AccessTools.FieldRefAccess<Evolve, int>("numTurnsInPlay");

    private static readonly MethodInfo PreSuccessfulTriggerSequenceMethod =
        AccessTools.Method(typeof(AbilityBehaviour), "PreSuccessfulTriggerSequence");

    [HarmonyPrefix]
    public static bool Prefix(Evolve __instance, bool playerUpkeep, ref IEnumerator __result)
    {
        if (__instance == null) return true;

        var card = GetCard(__instance);
        if (card == null || !CardTraitHelper.HasTrait(card, CardTrait.WeakHatchling))
            return true;

        // Harmony takes __result as the returned enumerator, and returning false skips the
        // original, so the card never transforms.
        __result = WeakHatchlingOnUpkeep(__instance, card, playerUpkeep);
        return false;
    }

    private static PlayableCard GetCard(Evolve evolve)
    {
        if (evolve == null) return null;
        // Reads the Card property through reflection. If it is missing, GetCard returns null and
        // the prefix lets the original method run.
        var cardProperty = AccessTools.Property(typeof(AbilityBehaviour), "Card");
        if (cardProperty == null) return null;
        return cardProperty.GetValue(evolve, null) as PlayableCard;
    }

    /// <summary>
    /// Replacement for vanilla Evolve.OnUpkeep with stat growth instead of transformation.
    /// </summary>
    private static IEnumerator WeakHatchlingOnUpkeep(Evolve evolve, PlayableCard card, bool playerUpkeep)
    {
        if (evolve == null || card == null || card.Dead)
            yield break;

        // Runs only on the owner's upkeep: an opponent card continues when playerUpkeep is false,
        // a player card when it is true.
        if (card.OpponentCard == playerUpkeep)
            yield break;

        // Missing info or evolve parameters default to one turn, so the card grows on its first
        // counted upkeep.
        int turnsToEvolve = card.Info != null && card.Info.evolveParams != null
            ? card.Info.evolveParams.turnsToEvolve
            : 1;
        int nextTurnsInPlay = NumTurnsInPlay(evolve) + 1;
        NumTurnsInPlay(evolve) = nextTurnsInPlay;

        // The icon shows the turns left, never below 1. With turnsToEvolve 3 and the counter at 1,
        // icon 2 shows; at 3 or more, it shows 1.
        int remaining = Mathf.Max(1, turnsToEvolve - nextTurnsInPlay);
        card.RenderInfo.OverrideAbilityIcon(Ability.Evolve, ResourceBank.Get<Texture>("Art/Cards/AbilityIcons/ability_evolve_" + remaining));
        card.RenderCard();

        if (nextTurnsInPlay < turnsToEvolve)
            yield break;

        // Plays the base trigger sequence. The card can die during it, hence the re-check below.
        yield return InvokePreSuccessfulTriggerSequence(evolve);
        if (card == null || card.Dead)
            yield break;

        ViewManager.Instance.SwitchToView(View.Board, false, false);
        yield return new WaitForSeconds(0.15f);
        card.Anim.PlayTransformAnimation();
        yield return new WaitForSeconds(0.15f);

        var growth = new CardModificationInfo
        {
            attackAdjustment = 1,
            healthAdjustment = 1,
            singletonId = "GALROVIA_WeakHatchling_Growth"
        };
        card.AddTemporaryMod(growth);

        RemoveEvolve(card);

        card.RenderCard();
        card.OnStatsChanged();
        card.UpdateFaceUpOnBoardEffects();

        // Trait dialogue trigger on success.
        yield return CardTraitDialogueManager.TryTrigger(card);
    }

    private static IEnumerator InvokePreSuccessfulTriggerSequence(Evolve evolve)
    {
        if (evolve == null || PreSuccessfulTriggerSequenceMethod == null)
            yield break;

        var result = PreSuccessfulTriggerSequenceMethod.Invoke(evolve, null);
        var sequence = result as IEnumerator;
        if (sequence == null)
            yield break;

        while (sequence.MoveNext())
            yield return sequence.Current;
    }

    private static void RemoveEvolve(PlayableCard card)
    {
        if (card == null) return;

        if (card.TriggerHandler != null)
            card.TriggerHandler.RemoveAbility(Ability.Evolve);

        // Rescans after each removal, because removing inside the foreach would change the
        // collection being enumerated. The loop ends when no temporary mod grants Evolve.
        while (true)
        {
            CardModificationInfo evolveMod = null;
            foreach (CardModificationInfo mod in card.TemporaryMods)
            {
                if (mod == null) continue;
                if (mod.abilities != null && mod.abilities.Contains(Ability.Evolve))
                {
                    evolveMod = mod;
                    break;
                }
            }

            if (evolveMod == null)
                break;

            card.RemoveTemporaryMod(evolveMod, true);
        }

        // Hides any Evolve still granted by the card's base info, which the temporary-mod removal
        // above does not touch.
        if (card.Status != null)
        {
            if (card.Status.hiddenAbilities == null)
                card.Status.hiddenAbilities = new System.Collections.Generic.List<Ability>();
            if (!card.Status.hiddenAbilities.Contains(Ability.Evolve))
                card.Status.hiddenAbilities.Add(Ability.Evolve);
        }
        
        // Clears the countdown icon override set during upkeep.
        card.RenderInfo.OverrideAbilityIcon(Ability.Evolve, null);
        card.RenderCard();
    }
}
