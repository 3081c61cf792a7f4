// Stand-in for the scales' setup and clean-up: weights set at once, reset to level, and the clean-up
// at a battle's end.
using System.Collections;

namespace DiskCardGame
{
    public partial class LifeManager
    {
        /// <summary>Sets the damage on each side at once, without the weights' fall.</summary>
        public void SetNumWeightsImmediate(int playerWeight, int opponentWeight)
        {
            PlayerDamage = playerWeight;
            OpponentDamage = opponentWeight;
        }

        public void Reset() => SetNumWeightsImmediate(0, 0);

        public IEnumerator CleanUp()
        {
            Reset();
            yield break;
        }
    }
}
