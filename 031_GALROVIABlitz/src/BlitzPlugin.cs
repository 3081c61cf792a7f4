/*
 * BepInEx entry point: on Awake it registers the Blitz ability, applies this assembly's Harmony
 * patches, then logs.
 */
using BepInEx;
using DiskCardGame;
using HarmonyLib;
using GALROVIA.Blitz;

namespace GALROVIA.Blitz
{
    [BepInPlugin("GALROVIA.Blitz", "GALROVIA Blitz", "1.0.0")]
    public class BlitzPlugin : BaseUnityPlugin
    {
        private void Awake()
        {
            BlitzAPI.Init();

            Harmony harmony = new Harmony("GALROVIA.Blitz");
            harmony.PatchAll();

            Logger.LogInfo("GALROVIA Blitz loaded");
        }
    }
}
