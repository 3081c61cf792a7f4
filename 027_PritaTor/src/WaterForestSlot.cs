using InscryptionAPI.Slots;

namespace PritaTor
{
    /// <summary>
    /// The Submerge Slot that Water Forest puts on the player's side.
    /// </summary>
    public class WaterForestSlot : SlotModificationBehaviour
    {
        public static SlotModificationManager.ModificationType SlotType;
    }
}
