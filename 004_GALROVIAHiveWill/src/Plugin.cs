/*
 * BepInEx entry point: registers the sigil first so that its Id exists, then applies every Harmony
 * patch in this assembly.
 */
using BepInEx;
using HarmonyLib;

namespace GALROVIA.HiveWill
{
	[BepInPlugin(
		"GALROVIA.HiveWill",
		"DalsaDex Will",
		"1.0.0"
	)]
	public class Plugin : BaseUnityPlugin
	{
		private void Awake()
		{
			HiveWillAPI.Init();

			Harmony harmony = new Harmony(
				"GALROVIA.HiveWill"
			);

			harmony.PatchAll();

			Logger.LogInfo(
				"DalsaDex Will Loaded"
			);
		}
	}
}
