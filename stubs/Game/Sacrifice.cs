// Stand-in for the card game's sacrifice looks (marker, sound, particles: nothing shown here), a card
// changing sides, the run's ascension stats, and marking a sigil learned.
using System.Collections.Generic;

namespace DiskCardGame
{
    public partial class CardAnimationController
    {
        public void PlaySacrificeSound() { }
        public void SetSacrificeHoverMarkerShown(bool shown) { }
        public void SetMarkedForSacrifice(bool marked) { }
        public void PlaySacrificeParticles() { }
        public void DeactivateSacrificeHoverMarker() { }
    }

    public partial class PlayableCard
    {
        public void SetIsOpponentCard(bool opponentCard = true) => OpponentCard = opponentCard;
    }

    public partial class AscensionStat
    {
        public enum Type { SacrificesMade }
    }

    public static partial class AscensionStatsData
    {
        public static readonly Dictionary<AscensionStat.Type, int> Stats = new Dictionary<AscensionStat.Type, int>();

        public static void TryIncrementStat(AscensionStat.Type type)
        {
            Stats.TryGetValue(type, out int value);
            Stats[type] = value + 1;
        }
    }

    public partial class ProgressionData
    {
        public static void SetAbilityLearned(Ability ability) => LearnAbility(ability);
    }

    public partial class AbilityInfo
    {
        public bool activated;
    }
}
