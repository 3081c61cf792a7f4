/*
 * On load, registers the ability before applying this assembly's Harmony patches, then logs.
 */
using BepInEx;
using HarmonyLib;

namespace GALROVIA.StrafeStrike
{
    [BepInPlugin("GALROVIA.StrafeStrike","QuadaTec Strike","1.0.0")]
    public class Plugin : BaseUnityPlugin
    {
        void Awake()
        {
            Harmony harmony = new Harmony("GALROVIA.StrafeStrike");

            StrafeStrikeAPI.Init();

            harmony.PatchAll();

            Logger.LogInfo("QuadaTec Strike Loaded");
        }
    }
}
