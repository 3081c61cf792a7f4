/*
 * When another living card resolves on the board while the ability's holder is also alive there,
 * sets that card's attack and health to one shared value. An ally gets the larger of the two and
 * an enemy the smaller, applied through a temporary mod.
 */
using System.Collections;
using DiskCardGame;
using UnityEngine;

namespace GALROVIA.Balance;

public class BalanceBehaviour : AbilityBehaviour
{
    public static Ability ability;

    public override Ability Ability => ability;

    public override bool RespondsToOtherCardResolve(PlayableCard card)
    {
        if (Card == null || Card.Dead || !Card.OnBoard)
            return false;

        if (card == null || card == Card)
            return false;

        if (card.Dead || !card.OnBoard)
            return false;

        return true;
    }

    public override IEnumerator OnOtherCardResolve(PlayableCard card)
    {
        yield return PreSuccessfulTriggerSequence();
        yield return new WaitForSeconds(0.1f);

        if (card == null || card.Dead || !card.OnBoard)
            yield break;

        bool friendly = card.OpponentCard == Card.OpponentCard;
        int attack = card.Attack;
        int health = card.Health;

        // For example, a card with 1 attack and 3 health becomes 3/3 as an ally (+2 attack, 0
        // health) or 1/1 as an enemy (0 attack, -2 health).
        int balancedValue = friendly
            ? Mathf.Max(attack, health)
            : Mathf.Min(attack, health);

        CardModificationInfo mod = new CardModificationInfo();
        mod.attackAdjustment = balancedValue - attack;
        mod.healthAdjustment = balancedValue - health;

        if (mod.attackAdjustment != 0 || mod.healthAdjustment != 0)
        {
            card.AddTemporaryMod(mod);
            card.OnStatsChanged();
            card.RenderCard();
            card.UpdateFaceUpOnBoardEffects();
            // Taking the minimum can leave health at zero, as with an enemy at 0/2 becoming 0/0,
            // so the card is killed here.
            if (card.Health <= 0 && !card.Dead)
                yield return card.Die(false);
        }

        if (!Card.Dead)
        {
            yield return LearnAbility(0f);
        }
    }
}
