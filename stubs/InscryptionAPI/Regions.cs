// Stand-in for the modding library's regions: the handlers that change the game's list of map regions,
// applied when the list is synced.
using System;
using System.Collections.Generic;
using DiskCardGame;

namespace InscryptionAPI.Regions
{
    public static partial class RegionManager
    {
        public static event Func<List<RegionData>, List<RegionData>> ModifyRegionsList;

        /// <summary>The game's regions passed through each handler, the result kept as the game's list.</summary>
        public static void SyncRegionList()
        {
            var regions = RegionData.Regions;
            if (ModifyRegionsList != null)
                foreach (Func<List<RegionData>, List<RegionData>> handler in ModifyRegionsList.GetInvocationList())
                    regions = handler(regions);
            RegionData.Regions = regions;
        }
    }
}
