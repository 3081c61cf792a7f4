/*
 * BepInEx entry point that registers the Sweep ability first, then applies all Harmony patches in
 * the assembly, so the patches find the ability already set.
 */
using BepInEx;
using HarmonyLib;
using GALROVIA.Sweep;

namespace GALROVIA_Sweep;

[BepInPlugin(GUID, NAME, VERSION)]
public class Plugin : BaseUnityPlugin
{
    public const string GUID = "GALROVIA.Sweep";
    public const string NAME = "GALROVIA Sweep";
    public const string VERSION = "1.0.0";

    private void Awake()
    {
        SweepAPI.Init();
        var harmony = new Harmony(GUID);
        harmony.PatchAll();
        Logger.LogInfo("GALROVIA Sweep loaded.");
    }
}
