// Stand-in for the card game's ability-list helper: a list of abilities with repeats of a non-stacking one dropped.
using System.Collections.Generic;
using System.Linq;

namespace DiskCardGame
{
    public static partial class AbilitiesUtil
    {
        /// <summary>Keeps every copy of an ability that stacks and one copy of each that does not.</summary>
        public static List<Ability> RemoveNonDistinctNonStacking(List<Ability> abilities)
        {
            var result = new List<Ability>();
            foreach (var a in abilities)
                if (!result.Contains(a) || (GetInfo(a)?.canStack ?? false)) result.Add(a);
            return result;
        }
    }
}
