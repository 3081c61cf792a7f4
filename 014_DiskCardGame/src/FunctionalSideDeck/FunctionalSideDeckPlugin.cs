/*
 * BepInEx entry point: on Awake it applies every Harmony patch in this assembly, registers the
 * GALROVIA boons and logs that it started.
 */
using BepInEx;
using HarmonyLib;
using GALROVIA.Boons;

namespace FunctionalSideDeck
{
    [BepInPlugin("com.yourname.functionalsidedeck", "FunctionalSideDeck", "1.0.0")]
    public class FunctionalSideDeckPlugin : BaseUnityPlugin
    {
        private void Awake()
        {
            Harmony harmony = new Harmony("com.yourname.functionalsidedeck");
            harmony.PatchAll();
            GalroViaBoons.Register();
            Logger.LogInfo("[GALROVIA Features] Plugin initialized.");
        }
    }
}
