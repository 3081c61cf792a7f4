/*
 * When a card with this ability dies other than by sacrifice, it picks one random living card on
 * the opposing side, adds 4 Poison stacks to it, and waits for the small-sigil rules to process
 * that card.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DiskCardGame;
using GALROVIA.SmallSigils;

namespace GALROVIA.DeathSpray;

public class DeathSprayBehaviour : AbilityBehaviour
{
    public override Ability Ability => DeathSprayAPI.ability.Id;

    public override bool RespondsToDie(bool wasSacrifice, PlayableCard killer)
    {
        // Sacrifice deaths never trigger the spray.
        return !wasSacrifice;
    }

    public override IEnumerator OnDie(bool wasSacrifice, PlayableCard killer)
    {
        yield return PreSuccessfulTriggerSequence();

        List<PlayableCard> possibleTargets = new();

        if (!Card.OpponentCard)
        {
            // Player creature dies -> hit opponent cards
            foreach (CardSlot slot in Singleton<BoardManager>.Instance.OpponentSlotsCopy)
            {
                if (slot != null && slot.Card != null && !slot.Card.Dead)
                    possibleTargets.Add(slot.Card);
            }
        }
        else
        {
            // Opponent creature dies -> hit player cards
            foreach (CardSlot slot in Singleton<BoardManager>.Instance.PlayerSlotsCopy)
            {
                if (slot != null && slot.Card != null && !slot.Card.Dead)
                    possibleTargets.Add(slot.Card);
            }
        }

        // The trigger sequence has already played, so an empty opposing side shows the trigger
        // with no effect.
        if (possibleTargets.Count == 0)
            yield break;

        // The integer overload of Random.Range excludes its upper bound, so with 3 targets the
        // index is 0, 1 or 2.
        PlayableCard target = possibleTargets[Random.Range(0, possibleTargets.Count)];

        if (target != null && !target.Dead)
        {
            SmallSigilManager.AddStacks(target, SmallSigilType.Poison, 4);
            // Waiting here keeps this coroutine from finishing until the poison has been processed
            // on the target.
            yield return SmallSigilRuleManager.ProcessAndWait(target);
        }
    }
}
