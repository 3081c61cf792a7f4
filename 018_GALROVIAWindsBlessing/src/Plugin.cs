/*
 * Mod entry point that logs on load, registers the ability, loads the audio clips, then applies
 * every Harmony patch in this assembly.
 */
using BepInEx;
using HarmonyLib;
using InscryptionAPI.Card;

namespace GALROVIA.WindsBlessing;

[BepInPlugin("GALROVIA.WindsBlessing", "FenteVo's Blessing", "1.0.0")]
public class Plugin : BaseUnityPlugin
{
    private void Awake()
    {
        Logger.LogInfo($"FenteVo's Blessing Loaded");

        WindBlessingAPI.Init();
        WindBlessingAudio.Init();

        var harmony = new Harmony("GALROVIA.WindsBlessing");
        harmony.PatchAll();
    }
}
