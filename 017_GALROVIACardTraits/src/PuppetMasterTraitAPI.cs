/*
 * Reads the trait dialogue ID and text from a card's extended properties, returning null when the
 * card lacks the GALROVIA_PuppetMaster trait. The keys match the ones
 * CardTraitDialogueManager.TryTrigger reads for a card.
 */
using DiskCardGame;
using InscryptionAPI.Card;

namespace GALROVIA.CardTraits
{
    public static class PuppetMasterTraitAPI
    {
        public const string Trait = "GALROVIA_PuppetMaster";

        public static string GetDialogueID(PlayableCard card)
        {
            if (!CardTraitHelper.HasTrait(card, PuppetMasterTraitAPI.Trait))
                return null;

            return card.Info.GetExtendedProperty(
                "GALROVIA_TraitDialogueID");
        }

        public static string GetDialogue(PlayableCard card)
        {
            if (!CardTraitHelper.HasTrait(card, PuppetMasterTraitAPI.Trait))
                return null;

            return card.Info.GetExtendedProperty(
                "GALROVIA_TraitDialogue");
        }
    }
}
