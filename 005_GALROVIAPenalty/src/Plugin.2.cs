/*
 * Loads the mod under BepInEx. Awake registers the Penalty ability; if the ability is still null
 * afterwards, it returns before any Harmony patches are applied. Otherwise it applies the
 * assembly's Harmony patches under the mod's id, and OnDestroy removes them again.
 */
using BepInEx;
using HarmonyLib;

namespace GALROVIA.Penalty
{
    [BepInPlugin("GALROVIA.Penalty", "GALROVIA Penalty", "1.0.0")]
    public class Plugin : BaseUnityPlugin
    {
        private Harmony harmony;

        private void Awake()
        {
            Logger.LogInfo("[GALROVIA Penalty] Loading...");

            PenaltyAPI.Init();

            if (PenaltyAPI.ability == null)
            {
                Logger.LogError("[GALROVIA Penalty] Failed to register Penalty ability!");
                return;
            }

            Logger.LogInfo($"[GALROVIA Penalty] Penalty ability registered. ID = {PenaltyAPI.ability.Id}");

            harmony = new Harmony("GALROVIA.Penalty");
            harmony.PatchAll();

            Logger.LogInfo("[GALROVIA Penalty] Harmony patches applied.");
            Logger.LogInfo("[GALROVIA Penalty] Loaded successfully.");
        }

        private void OnDestroy()
        {
            if (harmony != null)
            {
                harmony.UnpatchSelf();
                // Clearing the field means a second OnDestroy call won't unpatch again.
                harmony = null;
            }

            Logger.LogInfo("[GALROVIA Penalty] Unloaded.");
        }
    }
}
