/*
 * BepInEx entry point that registers the sigil and then applies the assembly's Harmony patches.
 */
using HarmonyLib;
using BepInEx;
using InscryptionAPI;
using GALROVIA.DragonsRumble;

namespace GALROVIA.DragonsRumble
{
    [BepInPlugin("galrovia.dragonsrumble", "DalriRia's Rumble", "1.0.0")]
    public class Plugin : BaseUnityPlugin
    {
        void Awake()
        {
            // Runs before patching so that ability is already set when the patch reads its Id.
            DragonRumbleAPI.Init();

            var harmony = new Harmony("GALROVIA.DragonsRumble");
            harmony.PatchAll();

            Logger.LogInfo("Dragon's Rumble Loaded");
        }
    }
}
