/*
 * Plugin entry point that registers the ability once when BepInEx calls Awake, then logs that it
 * loaded.
 */
using BepInEx;
using DiskCardGame;

namespace GALROVIA.Annihilation
{
    [BepInPlugin("GALROVIA.Annihilation", "GALROVIA Annihilation", "1.0.0")]
    public class Plugin : BaseUnityPlugin
    {
        private void Awake()
        {
            AnnihilationAPI.Init();

            Logger.LogInfo("GALROVIA Annihilation loaded.");
        }
    }
}
