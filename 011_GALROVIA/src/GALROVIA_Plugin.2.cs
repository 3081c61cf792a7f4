/*
 * The BepInEx entry point. Awake applies every Harmony patch in the assembly, then runs the four
 * ability-info helpers and logs a load message. The helpers are independent of one another, so
 * their order among themselves does not matter.
 */
using BepInEx;
using HarmonyLib;
using GALROVIA.CardHelper;
using GALROVIA.Patches;

namespace GALROVIA
{
    [BepInPlugin("old.sa.plugin", "GALROVIA", "1.0.0")]
    public class GALROVIA_Plugin : BaseUnityPlugin
    {
        private void Awake()
        {
            Harmony harmony = new Harmony("old.sa.plugin");
            harmony.PatchAll();

            SniperRulebook.Init();
            SentryRulebook.Init();
            EnemyDrawSigils.Init();
            SquirrelStrafeRulebook.Init();
            Logger.LogInfo("GALROVIA Loaded");
        }
    }
}
