/*
 * BepInEx entry point: Awake saves the logger in the static Log, registers the ability through
 * EntangleAPI.Init, then applies every Harmony patch in this assembly under the plugin GUID.
 */
using BepInEx;
using BepInEx.Logging;
using HarmonyLib;

namespace GALROVIA.Entangle;

[BepInPlugin(PluginGuid, PluginName, PluginVersion)]
public class Plugin : BaseUnityPlugin
{
    public const string PluginGuid = "GALROVIA.Entangle";
    public const string PluginName = "GALROVIA Entangle";
    public const string PluginVersion = "1.0.0";

    public static ManualLogSource Log;

    private void Awake()
    {
        Log = Logger;
        Log.LogInfo($"[GALROVIA] Loading Entangle...");

        EntangleAPI.Init();

        var harmony = new Harmony(PluginGuid);
        harmony.PatchAll();

        Log.LogInfo($"[GALROVIA] Entangle loaded successfully.");
    }
}
