/*
 * Card ability that reacts when its own card dies in combat by spawning a token on each side of
 * the death slot. The token's stats are half of the card's. RespondsToOtherCardDie keeps only that
 * case. OnOtherCardDie works out the halved stats and the token names, and picks the slots through
 * the two slot helpers. It then runs SpawnSplitCard for each slot that is still empty.
 */
using System.Collections;
using System.Collections.Generic;
using DiskCardGame;
using InscryptionAPI.Card;
using UnityEngine;

namespace GALROVIA.Split;

public class SplitBehaviour : ExtendedAbilityBehaviour
{
    /// <summary>
    /// Extended property keys that name the token card for each side; a missing or empty value
    /// falls back to the defaults below.
    /// </summary>
    private const string LEFT_PROPERTY = "Split_0";
    private const string RIGHT_PROPERTY = "Split_1";
    private const string DEFAULT_LEFT_CARD = "Skeleton";
    private const string DEFAULT_RIGHT_CARD = "Skeleton";

    public override Ability Ability => SplitAPI.ability.Id;

    public override bool RespondsToOtherCardDie(PlayableCard card, CardSlot deathSlot, bool fromCombat, PlayableCard killer)
    {
        if (Card == null) return false;
        if (card == null) return false;
        if (!fromCombat) return false;
        // The hook sees every card death, so only the bearer's own death is accepted.
        return card == Card;
    }

    public override IEnumerator OnOtherCardDie(PlayableCard card, CardSlot deathSlot, bool fromCombat, PlayableCard killer)
    {
        if (Card == null) yield break;
        if (card == null) yield break;
        if (card != Card) yield break;

        // Attack uses the current value and health uses the base card value. For example, attack 5
        // and base health 3 give a 2/1 token. Base health 1 floors to 0 and is raised to 1.
        int originalAttack = card.Attack;
        int baseHealth = card.Info.Health;
        int splitAttack = Mathf.Max(0, Mathf.FloorToInt(originalAttack / 2f));
        int splitHealth = Mathf.Max(1, Mathf.FloorToInt(baseHealth / 2f));

        string leftCardName = card.Info.GetExtendedProperty(LEFT_PROPERTY);
        if (string.IsNullOrEmpty(leftCardName))
            leftCardName = DEFAULT_LEFT_CARD;

        string rightCardName = card.Info.GetExtendedProperty(RIGHT_PROPERTY);
        if (string.IsNullOrEmpty(rightCardName))
            rightCardName = DEFAULT_RIGHT_CARD;

        BoardManager board = BoardManager.Instance;
        // With no board instance nothing spawns and LearnAbility is skipped.
        if (board == null) yield break;

        // Both slots are chosen before the trigger sequence and checked for emptiness only when
        // spawning.
        CardSlot leftSlot = GetLeftSplitSlot(board, deathSlot, card.OpponentCard);
        CardSlot rightSlot = GetRightSplitSlot(board, deathSlot, card.OpponentCard);

        // Runs even if neither side ends up with a free slot.
        yield return PreSuccessfulTriggerSequence();

        if (leftSlot != null && leftSlot.Card == null)
            yield return SpawnSplitCard(leftCardName, leftSlot, splitAttack, splitHealth);

        if (rightSlot != null && rightSlot.Card == null)
            yield return SpawnSplitCard(rightCardName, rightSlot, splitAttack, splitHealth);

        yield return LearnAbility(0.5f);
    }

    private CardSlot GetLeftSplitSlot(BoardManager board, CardSlot deathSlot, bool opponentCard)
    {
        if (board == null) return null;
        if (deathSlot == null) return null;

        // With no left neighbour, wraps to the last slot of the same side's row, so a card in the
        // first slot splits into the last one.
        CardSlot adjacentLeft = board.GetAdjacent(deathSlot, true);
        if (adjacentLeft != null)
            return adjacentLeft;

        List<CardSlot> lineSlots = opponentCard
            ? board.OpponentSlotsCopy
            : board.PlayerSlotsCopy;

        if (lineSlots == null || lineSlots.Count == 0)
            return null;

        return lineSlots[lineSlots.Count - 1];
    }

    private CardSlot GetRightSplitSlot(BoardManager board, CardSlot deathSlot, bool opponentCard)
    {
        if (board == null) return null;
        if (deathSlot == null) return null;

        // Mirrors the left lookup: with no right neighbour it wraps to the first slot of the row.
        CardSlot adjacentRight = board.GetAdjacent(deathSlot, false);
        if (adjacentRight != null)
            return adjacentRight;

        List<CardSlot> lineSlots = opponentCard
            ? board.OpponentSlotsCopy
            : board.PlayerSlotsCopy;

        if (lineSlots == null || lineSlots.Count == 0)
            return null;

        return lineSlots[0];
    }

    private IEnumerator SpawnSplitCard(string cardName, CardSlot targetSlot, int attack, int health)
    {
        if (string.IsNullOrEmpty(cardName)) yield break;
        if (targetSlot == null) yield break;
        if (targetSlot.Card != null) yield break;

        CardInfo splitInfo = CardLoader.GetCardByName(cardName);
        if (splitInfo == null) yield break;

        // Changes are made to a clone rather than to the instance the loader returned.
        splitInfo = splitInfo.Clone() as CardInfo;
        if (splitInfo == null) yield break;

        PlayableCard splitCard = CardSpawner.SpawnPlayableCardWithCopiedMods(
            splitInfo,
            Card,
            SplitAPI.ability.Id);
        if (splitCard == null) yield break;

        CardModificationInfo splitStatMod = new CardModificationInfo();
        // The adjustments are differences from the spawned card's stats, so the token ends at
        // exactly the target values. For example, a 1/3 token with a 2/1 target gets +1 attack and
        // -2 health.
        splitStatMod.attackAdjustment = attack - splitCard.Attack;
        splitStatMod.healthAdjustment = health - splitCard.MaxHealth;
        splitCard.AddTemporaryMod(splitStatMod);
        splitCard.RenderCard();

        // Starts the card above and behind the slot before it is resolved onto the board.
        splitCard.transform.position = targetSlot.transform.position + Vector3.back * 2f + Vector3.up * 2f;
        splitCard.transform.rotation = Quaternion.Euler(110f, 90f, 90f);

        BoardManager board = BoardManager.Instance;
        if (board == null) yield break;

        if (targetSlot.Card != null) yield break;

        yield return board.ResolveCardOnBoard(splitCard, targetSlot, 0.1f);

        if (splitCard != null && splitCard.Anim != null)
            splitCard.Anim.StrongNegationEffect();
    }
}
