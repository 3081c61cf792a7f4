using System.Collections;
using DiskCardGame;
using InscryptionAPI.Slots;

namespace PritaTor
{
    /// <summary>
    /// The Submerge Slot that Water Forest puts on the player's side: the card standing in it has
    /// Submerge while it stays there.
    /// </summary>
    public class WaterForestSlot : SlotModificationBehaviour
    {
        public static SlotModificationManager.ModificationType SlotType;

        /// <summary>Card this slot has given Submerge, and the mod that gives it; null while empty.</summary>
        private PlayableCard currentCard;
        private CardModificationInfo submergeMod;

        // Polled each frame against Slot.Card, as the Netherworld Slot does: the card that left loses
        // Submerge, the card now here gains it.
        private void Update()
        {
            PlayableCard slotCard = Slot != null ? Slot.Card : null;
            if (slotCard == currentCard)
                return;
            RemoveSubmerge();
            currentCard = slotCard;
            if (currentCard == null)
                return;
            submergeMod = new CardModificationInfo(Ability.Submerge);
            currentCard.AddTemporaryMod(submergeMod);
        }

        private void RemoveSubmerge()
        {
            if (currentCard != null)
                currentCard.RemoveTemporaryMod(submergeMod);
            currentCard = null;
        }

        public override IEnumerator Cleanup(SlotModificationManager.ModificationType replacement)
        {
            RemoveSubmerge();
            yield break;
        }
    }
}
