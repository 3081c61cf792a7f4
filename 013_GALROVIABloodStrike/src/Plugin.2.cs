/*
 * Plugin load entry: applies every Harmony patch in this assembly, then registers the Blood Strike
 * ability and logs.
 */
using BepInEx;
using DiskCardGame;
using HarmonyLib;

namespace GALROVIA.BloodStrike
{
	[BepInPlugin("GALROVIA.BloodStrike", "OblaRa Strike", "1.0.0")]
    public class Plugin : BaseUnityPlugin
    {
		private void Awake()
        {
			Harmony harmony = new Harmony("GALROVIA.BloodStrike");
            harmony.PatchAll();
            BloodStrikeAPI.Init();
            Logger.LogInfo("OblaRa Strike Loaded");
        }
    }
}
