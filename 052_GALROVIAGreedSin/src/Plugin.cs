/*
 * Plugin entry point: on load it registers the Greed's Sin ability, then applies every Harmony
 * patch in this assembly.
 */
using BepInEx;
using InscryptionAPI.Helpers;
using HarmonyLib;

namespace GALROVIA.GreedSin
{
	[BepInPlugin("GALROVIA.GreedSin", "ObnoLio's Sin", "1.0.0")]
	public class Plugin : BaseUnityPlugin
	{
		private void Awake()
		{
			Logger.LogInfo("[ObnoLio's Sin] Loading...");
			GreedSinAPI.Init();

			var harmony = new HarmonyLib.Harmony("GALROVIA.GreedSin");
			harmony.PatchAll();
		}
	}
}
