// Stand-in for the card game's record of the mechanics the player has been taught.
using System.Collections.Generic;

namespace DiskCardGame
{
    public enum MechanicsConcept { ResourcesManager }

    public partial class ProgressionData
    {
        /// <summary>A save past the first tutorial battle: bones have been taught.</summary>
        public HashSet<MechanicsConcept> learnedMechanics = new HashSet<MechanicsConcept> { MechanicsConcept.ResourcesManager };
        public static bool LearnedMechanic(MechanicsConcept mechanic) => Data.learnedMechanics.Contains(mechanic);
    }
}
