/*
 * Reads the jackal fusion settings from a card's extended properties: the card name that must sit
 * adjacent, the card to transform into, and the dialogue ID and text. Every getter returns null
 * when the card lacks the GALROVIA_Jackal trait.
 */
using DiskCardGame;
using InscryptionAPI.Card;

namespace GALROVIA.CardTraits
{
    public static class JackalTraitAPI
    {
        public const string Trait =
            "GALROVIA_Jackal";

        public const string ConditionCard =
            "GALROVIA_TraitConditionCard";

        /// <summary>
        /// This key and the two dialogue keys hold the same strings as in CarnivalTraitAPI. The
        /// dialogue keys are also the ones CardTraitDialogueManager.TryTrigger reads for a card, so
        /// a card with both traits shares one value for each.
        /// </summary>
        public const string TransformCard =
            "GALROVIA_TraitTransformCard";

        public const string DialogueID =
            "GALROVIA_TraitDialogueID";

        public const string Dialogue =
            "GALROVIA_TraitDialogue";

        public static string GetConditionCard(
            PlayableCard card)
        {
            if (!CardTraitHelper.HasTrait(card, Trait))
                return null;

            return card.Info.GetExtendedProperty(
                ConditionCard
            );
        }

        public static string GetTransformCard(
            PlayableCard card)
        {
            if (!CardTraitHelper.HasTrait(card, Trait))
                return null;

            return card.Info.GetExtendedProperty(
                TransformCard
            );
        }

        public static string GetDialogueID(
            PlayableCard card)
        {
            if (!CardTraitHelper.HasTrait(card, Trait))
                return null;

            return card.Info.GetExtendedProperty(
                DialogueID
            );
        }

        public static string GetDialogue(
            PlayableCard card)
        {
            if (!CardTraitHelper.HasTrait(card, Trait))
                return null;

            return card.Info.GetExtendedProperty(
                JackalTraitAPI.Dialogue
            );
        }
    }
}
