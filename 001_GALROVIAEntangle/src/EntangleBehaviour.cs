using System.Collections;
using DiskCardGame;
using UnityEngine;

namespace GALROVIA.Entangle;

/// <summary>
/// When this creature is killed, the creature that killed it
/// permanently loses 2 attack.
/// </summary>
public class EntangleBehaviour : AbilityBehaviour
{
    /// <summary>
    /// Read from EntangleAPI.ability, so EntangleAPI.Init must run before any card with this
    /// behaviour is asked for its Ability.
    /// </summary>
    public override Ability Ability => EntangleAPI.ability.Id;

    /// <summary>
    /// Responds when any card on the board dies.
    /// We only act if this card is the one that died and it has a killer.
    /// </summary>
    public override bool RespondsToOtherCardDie(
        PlayableCard card,
        CardSlot deathSlot,
        bool fromCombat,
        PlayableCard killer)
    {
        // Only trigger when THIS card is the one that died
        return card == base.Card && killer != null;
    }

    public override IEnumerator OnOtherCardDie(
        PlayableCard card,
        CardSlot deathSlot,
        bool fromCombat,
        PlayableCard killer)
    {
        yield return base.PreSuccessfulTriggerSequence();

        // Checked again after the trigger sequence; a killer that is already dead or off the board
        // gets no penalty.
        if (killer == null || killer.Dead || !killer.OnBoard)
            yield break;

        killer.Anim.StrongNegationEffect();
        yield return new WaitForSeconds(0.15f);

        CardModificationInfo mod = new CardModificationInfo();
        // For example, a killer with 3 attack drops to 1.
        mod.attackAdjustment = -2;
        killer.AddTemporaryMod(mod);
        killer.OnStatsChanged();
    }
}
