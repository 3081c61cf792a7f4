/*
 * Registers the Strafe Strike ability with InscryptionAPI and implements it: a card records its
 * slot when it resolves on the board, and each time it is reassigned to a different slot it
 * records the new slot and requests an attack on the slot opposite. Init must run before any
 * behaviour reads the ability Id.
 */
using DiskCardGame;
using InscryptionAPI.Card;
using InscryptionAPI.Helpers;
using System.Collections;

namespace GALROVIA.StrafeStrike
{
    public static class StrafeStrikeAPI
    {
        public static AbilityManager.FullAbility ability;

        public static void Init()
        {
            AbilityInfo info = UnityEngine.ScriptableObject.CreateInstance<AbilityInfo>();
            info.name = "Strafe Strike";
            info.rulebookName = "Strafe Strike";
            info.metaCategories = new System.Collections.Generic.List<AbilityMetaCategory>()
            {
                AbilityMetaCategory.Part1Rulebook,
                AbilityMetaCategory.Part1Modular
            };

            info.powerLevel = 4;
            info.opponentUsable = true;
            info.canStack = false;

            var tex = TextureHelper.GetImageAsTexture("QuadaTec_Strike.png");
            // The description is written by reflection on a non-public instance field; if the
            // lookup returns null, registration goes ahead without that text.
            var field = typeof(AbilityInfo).GetField("rulebookDescription", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
            if (field != null)
            {
                field.SetValue(info, "After [creature] moves, it attacks.");
            }

            ability = AbilityManager.Add(
                "GALROVIA",
                info,
                typeof(StrafeStrikeBehaviour),
                tex);
        }
    }

    public class StrafeStrikeBehaviour : AbilityBehaviour
    {
        public override Ability Ability => StrafeStrikeAPI.ability.Id;

        /// <summary>
        /// Null until OnResolveOnBoard runs, so a card that never resolved on the board does not
        /// trigger on its first move.
        /// </summary>
        private CardSlot lastSlot;

        public override bool RespondsToResolveOnBoard()
        {
            return Card != null && !Card.Dead && Card.Slot != null;
        }

        public override IEnumerator OnResolveOnBoard()
        {
            if (Card == null || Card.Dead || Card.Slot == null)
                yield break;

            lastSlot = Card.Slot;
            yield break;
        }

        /// <summary>
        /// This hook also fires for the card itself; only a move of this card to a slot other than
        /// lastSlot qualifies.
        /// </summary>
        public override bool RespondsToOtherCardAssignedToSlot(PlayableCard otherCard)
        {
            if (Card == null || Card.Dead)
                return false;

            if (otherCard == null || otherCard.Dead)
                return false;

            if (otherCard != Card)
                return false;

            if (lastSlot == null)
                return false;

            if (Card.Slot == null)
                return false;

            if (Card.Slot == lastSlot)
                return false;

            return true;
        }

        public override IEnumerator OnOtherCardAssignedToSlot(PlayableCard otherCard)
        {
            if (Card == null || Card.Dead || Card.Slot == null)
                yield break;

            if (otherCard == null || otherCard != Card || otherCard.Dead)
                yield break;

            CardSlot attackingSlot = Card.Slot;

            if (lastSlot == null || attackingSlot == lastSlot)
            {
                yield break;
            }

            // Updated before attacking so the next move compares against the new slot, e.g. slot 1
            // to 2 attacks from 2, then 2 to 3 compares with 2.
            lastSlot = attackingSlot;

            yield return base.PreSuccessfulTriggerSequence();

            // The trigger sequence yields, so the card may have died or moved; its slot is read
            // again.
            if (Card == null || Card.Dead || Card.Slot == null)
                yield break;

            attackingSlot = Card.Slot;
            CardSlot opposingSlot = attackingSlot.opposingSlot;
            // Without an opposing slot the move stays recorded but no attack is requested.
            if (opposingSlot == null)
                yield break;

            yield return GALROVIA.Combat.CustomAttackResolver.RequestAttack(attackingSlot, opposingSlot);

            yield return base.LearnAbility(0.25f);
        }
    }
}
