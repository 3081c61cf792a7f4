/*
 * Runs on upkeep: it plays the wind effect on the left neighbour, then the right neighbour, then
 * the card itself, and gives each non-flying card the wind blessing. For the card named
 * FENTEVO_PTEROSAUR it also steps the portrait through three stages between those steps. It then
 * waits until every spawned wind icon has finished before returning the camera to the default
 * view.
 */
using System.Collections;
using GALROVIA.Blessing;
using GALROVIA.Dialogue;
using DiskCardGame;
using UnityEngine;

namespace GALROVIA.WindsBlessing;

public class WindBlessingBehaviour : AbilityBehaviour
{
    private bool windBlessingTriggered;

    public override Ability Ability => WindBlessingAPI.ability.Id;

    /// <summary>
    /// Responds only when the upkeep is the player's.
    /// </summary>
    public override bool RespondsToUpkeep(bool playerUpkeep)
    {
        return playerUpkeep;
    }

    public override IEnumerator OnUpkeep(bool playerUpkeep)
    {
        // Set first because ShouldUseWindPortrait requires it; before any upkeep has run, the
        // portrait switches are skipped.
        windBlessingTriggered = true;

        yield return PreSuccessfulTriggerSequence();

        ViewManager.Instance.SwitchToView(View.Board);

        // Only Wind Pterosaur changes portrait here
        if (ShouldUseWindPortrait())
        {
            yield return WindBlessingPterosaurPortraitSwitch.SwitchToStage1(Card);
        }

        CardSlot leftSlot = GetAdjacentSlot(-1);

        if (leftSlot != null && leftSlot.Card != null)
        {
            yield return TriggerWindBlessing(leftSlot.Card);
        }

        yield return new WaitForSeconds(0.15f);

        // Swap 2 happens before the right-side wind/status sequence
        if (ShouldUseWindPortrait())
        {
            yield return WindBlessingPterosaurPortraitSwitch.SwitchToStage2(Card);
        }

        CardSlot rightSlot = GetAdjacentSlot(1);

        if (rightSlot != null && rightSlot.Card != null)
        {
            yield return TriggerWindBlessing(rightSlot.Card);
        }

        yield return new WaitForSeconds(0.25f);

        yield return TriggerSelfWindBlessing();

        yield return SigilDialogueAPI.ShowFirstTime(
            "WindBlessing",
            "It spreads its wings, sending creatures soaring into the sky.",
            Card
        );

        // WindIconRotation decrements this counter when each icon expires, so the board view holds
        // until the last icon's 1.2 s animation ends.
        while (WindBlessingEffect.ActiveWindIcons > 0)
        {
            yield return null;
        }

        ViewManager.Instance.SwitchToView(View.Default);
    }

    private IEnumerator TriggerWindBlessing(PlayableCard target)
    {
        if (target == null)
        {
            yield break;
        }

        // Flying cards are skipped entirely: no effect, sound or icon.
        if (target.HasAbility(Ability.Flying))
        {
            yield break;
        }

        // Effect on the targeted card
        yield return WindBlessingEffect.Play(target);

        yield return GiveWindBlessing(target);
    }

    private IEnumerator TriggerSelfWindBlessing()
    {
        if (Card == null)
        {
            yield break;
        }

        if (Card.HasAbility(Ability.Flying))
        {
            yield break;
        }

        if (ShouldUseWindPortrait())
        {
            yield return WindBlessingPterosaurPortraitSwitch.SwitchToStage3(Card);
        }

        // Effect on self, with unique self-cast sound
        yield return WindBlessingEffect.Play(Card, true);

        yield return GiveWindBlessing(Card);
    }

    private bool ShouldUseWindPortrait()
    {
        return windBlessingTriggered
            && Card != null
            && Card.Info != null
            && Card.Info.name == "FENTEVO_PTEROSAUR";
    }

    /// <summary>
    /// An offset of -1 gives the left slot and 1 the right, on the card's own side; for example, a
    /// card at index 0 gets null for -1.
    /// </summary>
    private CardSlot GetAdjacentSlot(int offset)
    {
        if (Card == null || Card.Slot == null)
            return null;

        CardSlot mySlot = Card.Slot;

        int targetIndex = mySlot.Index + offset;

        var slots = BoardManager.Instance.GetSlots(mySlot.IsPlayerSlot);

        if (targetIndex < 0 || targetIndex >= slots.Count)
            return null;

        return slots[targetIndex];
    }

    private IEnumerator GiveWindBlessing(PlayableCard target)
    {
        if (target == null)
        {
            yield break;
        }

        // Cards that already fly or already hold the wind blessing get nothing, so repeated
        // upkeeps do not add it twice.
        if (target.HasAbility(Ability.Flying) ||
            WindBlessingRuntime.HasWind(target))
        {
            yield break;
        }

        WindBlessingRuntime.Add(target);
        // Refreshes on-board effects and redraws so the new status shows at once.
        target.UpdateFaceUpOnBoardEffects();
        target.RenderCard();

        yield break;
    }
}
