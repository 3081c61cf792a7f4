/*
 * Defines the Death Burst sigil: when its bearer dies while on the board, it deals 3 damage to
 * each living neighbour on its own side, left first and then right, and then marks the ability
 * learned.
 */
using System.Collections;
using System.Collections.Generic;
using DiskCardGame;
using InscryptionAPI.Card;
using InscryptionAPI.Helpers;
using UnityEngine;
using System.Reflection;

namespace GALROVIA.DeathBurst
{
    /// <summary>
    /// Registers Death Burst under the "GALROVIA" prefix as a player-only, non-stacking sigil with a
    /// negative power level.
    /// </summary>
    public static class DeathBurstAPI
    {
        public static AbilityManager.FullAbility ability;
        public static Ability DeathBurstAbility;

        public static void Init()
        {
            var deathBurstInfo = ScriptableObject.CreateInstance<AbilityInfo>();
            deathBurstInfo.name = "Death Burst";
            deathBurstInfo.rulebookName = "Death Burst";
            deathBurstInfo.metaCategories = new List<AbilityMetaCategory> { AbilityMetaCategory.Part1Rulebook };
            deathBurstInfo.powerLevel = -3;
            deathBurstInfo.opponentUsable = false;
            deathBurstInfo.canStack = false;

            var tex = TextureHelper.GetImageAsTexture("GalroVia_DeathBurst.png", FilterMode.Point);
            var field = typeof(AbilityInfo).GetField("rulebookDescription",
                BindingFlags.Instance | BindingFlags.NonPublic);
            if (field != null)
            {
                field.SetValue(deathBurstInfo, "When [creature] perishes, it deals 3 damage to adjacent friendly creatures.");
            }

            ability = AbilityManager.Add("GALROVIA", deathBurstInfo, typeof(DeathBurstBehaviour), tex);
            DeathBurstAbility = deathBurstInfo.ability;
        }
    }

    public class DeathBurstBehaviour : AbilityBehaviour
    {
        public override Ability Ability => DeathBurstAPI.ability.Id;

        public override bool RespondsToDie(bool wasSacrifice, PlayableCard killer)
        {
            // Responds only while the bearer is on the board with a slot, since the blast is aimed
            // from that slot.
            return Card != null && Card.OnBoard && Card.Slot != null;
        }

        public override IEnumerator OnDie(bool wasSacrifice, PlayableCard killer)
        {
            if (Card == null || Card.Slot == null)
                yield break;

            // Slot and side are captured before any yield, so the neighbour checks use where the
            // card was and whose it was, even if those change during the trigger sequence.
            CardSlot deathSlot = Card.Slot;
            bool wasOpponentCard = Card.OpponentCard;

            yield return PreSuccessfulTriggerSequence();

            CardSlot leftSlot = BoardManager.Instance.GetAdjacent(deathSlot, true);
            CardSlot rightSlot = BoardManager.Instance.GetAdjacent(deathSlot, false);

            // A neighbour is hit only if it holds a living card on the same side as the bearer,
            // with the bearer passed as the damage source. The left side is resolved fully before
            // the right, so the effects of the first hit finish before the second.
            if (leftSlot != null && leftSlot.Card != null && !leftSlot.Card.Dead && leftSlot.Card.OpponentCard == wasOpponentCard)
            {
                yield return leftSlot.Card.TakeDamage(3, Card);
            }

            if (rightSlot != null && rightSlot.Card != null && !rightSlot.Card.Dead && rightSlot.Card.OpponentCard == wasOpponentCard)
            {
                yield return rightSlot.Card.TakeDamage(3, Card);
            }

            yield return LearnAbility(0f);
        }
    }
}
