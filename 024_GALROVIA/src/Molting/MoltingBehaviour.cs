/*
 * Makes a card alternate each time its owner's turn ends. First it starts molting, and while
 * molting every hit on it deals 1 extra damage. At the next owner turn end it stops molting and
 * gains protection: one more shield on a GALROVIA_LifeShield component if the card has the
 * GALROVIA_BLOOD_BOLETE_ARMOR trait, otherwise a temporary DeathShield modification. Each instance
 * is listed in the static ActiveMolting list from Awake until OnDestroy. Turn-end work arrives
 * through OnTurnEnd or the public OnWaterborneTurnEnd, and both lead into ProcessTurnEnd.
 */
using System.Collections;
using System.Collections.Generic;
using DiskCardGame;
using InscryptionAPI.Card;
using InscryptionAPI.Triggers;
using GALROVIA.CardTraits;

namespace GALROVIA.Molting;

public class MoltingBehaviour : ExtendedAbilityBehaviour, IModifyDamageTaken
{
    /// <summary>
    /// Shared by all instances. Registration skips duplicates, and an entry leaves the list only in
    /// OnDestroy.
    /// </summary>
    public static List<MoltingBehaviour> ActiveMolting = new();

    private bool molting;
    /// <summary>
    /// Set while ProcessTurnEnd runs, so a second turn-end call arriving meanwhile is ignored
    /// rather than flipping the molting state twice.
    /// </summary>
    private bool processingTurnEnd;

    public override Ability Ability => MoltingAPI.ability.Id;

    private void Awake()
    {
        RegisterMolting();
    }

    private void RegisterMolting()
    {
        if (!ActiveMolting.Contains(this))
        {
            ActiveMolting.Add(this);
        }
    }

    private void RemoveMolting()
    {
        ActiveMolting.Remove(this);
    }

    private void OnDestroy()
    {
        RemoveMolting();
    }

    public bool IsActiveForMolting()
    {
        return Card != null && !Card.Dead;
    }

    public bool RespondsToModifyDamageTaken(PlayableCard card, int damage, PlayableCard attacker, int amount)
    {
        if (Card == null || Card.Dead || !Card.OnBoard || card != Card)
        {
            return false;
        }

        // Only damage to this very card, and only while it is molting, is modified.
        return molting;
    }

    public int OnModifyDamageTaken(PlayableCard card, int damage, PlayableCard attacker, int amount)
    {
        if (!molting)
        {
            return damage;
        }

        // Example: a 2-damage hit while molting becomes 3.
        return damage + 1;
    }

    public override bool RespondsToTurnEnd(bool playerTurnEnd)
    {
        if (Card == null || Card.Dead || !Card.OnBoard || processingTurnEnd)
        {
            return false;
        }

        bool isPlayerCard = !Card.OpponentCard;
        // True only at the end of the owner's turn: a player card answers player turn ends, and an
        // opponent card answers opponent turn ends.
        return playerTurnEnd == isPlayerCard;
    }

    public override IEnumerator OnTurnEnd(bool playerTurnEnd)
    {
        yield return ProcessTurnEnd();
    }

    public IEnumerator OnWaterborneTurnEnd(bool playerTurnEnd)
    {
        // 防止在卡牌死亡或移除后调用
        if (!IsActiveForMolting())
        {
            yield break;
        }

        bool isPlayerCard = !Card.OpponentCard;

        if (playerTurnEnd != isPlayerCard)
        {
            yield break;
        }

        yield return ProcessTurnEnd();
    }

    private IEnumerator ProcessTurnEnd()
    {
        if (Card == null || Card.Dead || processingTurnEnd)
        {
            yield break;
        }

        // The flag is cleared in finally, so it resets even when the coroutine ends early through
        // one of the yield breaks.
        processingTurnEnd = true;

        try
        {
            yield return PreSuccessfulTriggerSequence();

            if (Card == null || Card.Dead)
            {
                yield break;
            }

            if (molting)
            {
                molting = false;
                if (CardTraitHelper.HasTrait(Card, "GALROVIA_BLOOD_BOLETE_ARMOR"))
                {
                    GALROVIA_LifeShield shield = Card.GetComponent<GALROVIA_LifeShield>();
                    if (shield == null)
                    {
                        shield = Card.gameObject.AddComponent<GALROVIA_LifeShield>();
                    }
                    shield.AddShield(1);
                }
                else
                {
                    CardModificationInfo armor = new CardModificationInfo(Ability.DeathShield);
                    Card.AddTemporaryMod(armor);
                }

                if (Card.Anim != null)
                {
                    Card.Anim.LightNegationEffect();
                }

                Card.RenderCard();
                yield return null;

                if (Card == null || Card.Dead)
                {
                    yield break;
                }

                Card.UpdateFaceUpOnBoardEffects();
                yield return LearnAbility(0.25f);
            }
            else
            {
                molting = true;
                if (Card.Anim != null)
                {
                    Card.Anim.LightNegationEffect();
                }

                yield return LearnAbility(0.25f);
            }
        }
        finally
        {
            processingTurnEnd = false;
        }
    }

    public int TriggerPriority(PlayableCard card, int damage, PlayableCard attacker)
    {
        return 0;
    }
}
