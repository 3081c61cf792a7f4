using UnityEngine;
using DiskCardGame;
using BepInEx;

namespace GALROVIA.Coiled
{
	[BepInEx.BepInPlugin("GALROVIA.Coiled", "GALROVIA Coiled", "1.0.0")]
	public class Plugin : BepInEx.BaseUnityPlugin
	{
		/// <summary>
		/// Registers the Coiled ability once when the plugin loads, then logs that loading
		/// finished.
		/// </summary>
		private void Awake()
		{
			CoiledAPI.Init();
			Logger.LogInfo("GALROVIA Coiled loaded.");
		}
	}
}
