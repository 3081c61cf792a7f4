namespace GALROVIA.Frenzy;

using System.Collections;

using UnityEngine;

using DiskCardGame;

// Behaviour class that controls what actually happens when the ability triggers.
public class FrenzyBehaviour : AbilityBehaviour
{
    // Tracks the movement direction the next move will use.
    protected bool movingLeft;

    // Returns the ability ID registered by FrenzyAPI.
    public override Ability Ability => FrenzyAPI.ability.Id;

    // This ability responds only when the card that died was killed by this ability's owner.
    public override bool RespondsToOtherCardDie(PlayableCard card, CardSlot deathSlot, bool fromCombat, PlayableCard killer)
    {
        // Returns true if the killer is the card that has this ability.
        return killer == Card;
    }

    // Runs the move sequence after the ability successfully triggers.
    public override IEnumerator OnOtherCardDie(PlayableCard card, CardSlot deathSlot, bool fromCombat, PlayableCard killer)
    {
        // Starts the ability trigger sequence with its standard pre-success behaviour.
        yield return base.PreSuccessfulTriggerSequence();

        // Stops if the card no longer exists, is already dead, or has no slot assigned.
        if (Card == null || Card.Dead || Card.Slot == null)
        {
            // Nothing can move once the killer has died or left the board, for example by dying in
            // the same combat exchange, so the move is skipped entirely.
            yield break;
        }

        // Gets the adjacent slot to the left if it exists.
        CardSlot toLeft = BoardManager.Instance.GetAdjacent(Card.Slot, true);

        // Gets the adjacent slot to the right if it exists.
        CardSlot toRight = BoardManager.Instance.GetAdjacent(Card.Slot, false);

        // Checks whether the left slot is available and empty.
        bool leftValid = toLeft != null && toLeft.Card == null;

        // Checks whether the right slot is available and empty.
        bool rightValid = toRight != null && toRight.Card == null;

        // Switches to the right if the left is blocked or the current direction is invalid.
        if (movingLeft && !leftValid)
        {
            // Blocked on the left, so try the right. The next check still runs, so if the right is
            // also blocked the direction flips back to left and the failure branch below catches
            // it.
            movingLeft = false;
        }

        // Switches to the left if the right is blocked or the current direction is invalid.
        if (!movingLeft && !rightValid)
        {
            // After this flip the chosen side can still be invalid when both sides are blocked.
            // The direction is kept for the next kill even when no move happens.
            movingLeft = true;
        }

        // Chooses the destination slot based on the current movement direction.
        CardSlot destination = movingLeft ? toLeft : toRight;

        // Checks whether the chosen destination is valid.
        bool destinationValid = movingLeft ? leftValid : rightValid;

        // Plays a cancel animation and stops if there is no valid destination slot.
        if (destination == null || !destinationValid)
        {
            // Both sides are blocked or off the board edge here, so the failed effect shows in
            // place of a move, and the ability is not taught.
            Card.Anim.StrongNegationEffect();
            yield return new WaitForSeconds(0.15f);
            yield break;
        }

        // Stores the original slot before moving for use in the post-move animation.
        CardSlot oldSlot = Card.Slot;

        // Moves the card to the chosen destination slot.
        yield return BoardManager.Instance.AssignCardToSlot(Card, destination);

        // Runs any extra post-move behaviour defined by this class or subclasses.
        yield return PostSuccessfulMoveSequence(oldSlot);

        // Pauses briefly between moves for visual clarity.
        yield return new WaitForSeconds(0.25f);

        // Teaches the ability to the player after the move sequence completes.
        yield return LearnAbility(0.25f);
    }

    // Can be overridden for extra post-move behaviour.
    protected virtual IEnumerator PostSuccessfulMoveSequence(CardSlot oldSlot)
    {
        // The default does nothing. oldSlot is the slot the card left, which is already empty by
        // the time this runs.
        yield break;
    }
}
