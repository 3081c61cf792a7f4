/*
 * Registers the ability before applying all Harmony patches in this assembly, so the patches find
 * its Id set.
 */
using BepInEx;
using HarmonyLib;

namespace GALROVIA.PitfallTrap
{
    [BepInPlugin("GALROVIA.PitfallTrap", "GALROVIA Pitfall Trap", "1.0.0")]
    public class Plugin : BaseUnityPlugin
    {
        private void Awake()
        {
            PitfallTrapAPI.Init();

            Harmony harmony = new Harmony("GALROVIA.PitfallTrap");
            harmony.PatchAll();

            Logger.LogInfo("GALROVIA Pitfall Trap loaded.");
        }
    }
}
