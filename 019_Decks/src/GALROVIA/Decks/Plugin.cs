/*
 * On plugin load, registers every starter deck first, then logs a loading message.
 */
using BepInEx;
using GALROVIA.Decks;

namespace GALROVIA.Decks
{
	[BepInPlugin("GALROVIA.Decks", "GALROVIA Decks", "1.0.0")]
	public class Plugin : BaseUnityPlugin
	{
		private void Awake()
		{
			StarterDeck.Init();
			Logger.LogInfo("GALROVIA Decks Loaded");
		}
	}
}
