/*
 * BepInEx entry point. Awake keeps the logger in a static field for other classes, registers the
 * Fileswarm ability through FileswarmAPI.Init, then applies the Harmony patches in this assembly
 * under the plugin guid, logging each stage.
 */
using BepInEx;
using HarmonyLib;
using BepInEx.Logging;

namespace GALROVIA.Fileswarm;

[BepInPlugin(PluginGuid, PluginName, PluginVersion)]
public class Plugin : BaseUnityPlugin
{
    public const string PluginGuid = "GALROVIA.Fileswarm";
    public const string PluginName = "GALROVIA Fileswarm";
    public const string PluginVersion = "1.0.0";

    internal static ManualLogSource Log;

    void Awake()
    {
        Log = Logger;

        Log.LogInfo($"[{PluginName}] Plugin loaded.");

        GALROVIA.Fileswarm.FileswarmAPI.Init();
        Log.LogInfo($"[{PluginName}] Fileswarm registered.");

        var harmony = new Harmony(PluginGuid);
        harmony.PatchAll();
        Log.LogInfo($"[{PluginName}] Harmony patches applied.");

        Log.LogInfo($"[{PluginName}] Loaded successfully.");
    }
}
