/*
 * BepInEx entry point that, on Awake, registers the ability, applies all Harmony patches in the
 * assembly, including the SlotAttackSlot postfix, and logs a load message.
 */
using BepInEx;

using HarmonyLib;

namespace GALROVIA.FlyingStrike
{
    [BepInPlugin(
        "GALROVIA.FlyingStrike",
        "GALROVIA Flying Strike",
        "1.0.0"
    )]
    public class Plugin : BaseUnityPlugin
    {
        private void Awake()
        {
            // Runs before patching so the ability exists before any patched attack can reach a
            // card's behaviour.
            FlyingStrikeAPI.Init();

            Harmony harmony = new Harmony(
                "GALROVIA.FlyingStrike"
            );

            harmony.PatchAll();

            Logger.LogInfo(
                "GALROVIA Flying Strike loaded."
            );
        }
    }
}
