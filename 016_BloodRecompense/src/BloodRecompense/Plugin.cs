/*
 * BepInEx entry point that loads only with the Inscryption API plugin present; on Awake it keeps
 * the plugin logger, logs startup, then runs the ability registration and the spawn table setup.
 */
using BepInEx;
using BepInEx.Logging;
using GALROVIA.BloodRecompense;

namespace BloodRecompense
{
    [BepInDependency("cyantist.inscryption.api", BepInDependency.DependencyFlags.HardDependency)]
    [BepInPlugin(PluginGuid, PluginName, PluginVersion)]
    public class Plugin : BaseUnityPlugin
    {
        public const string PluginGuid = "com.galrovia.BloodRecompense";
        public const string PluginName = "GALROVIA_BloodRecompense";
        public const string PluginVersion = "1.0.0";

        private static ManualLogSource Log;

        private void Awake()
        {
            Log = this.Logger;
            Log.LogInfo(PluginName + " Mod loaded successfully.");

            // Registers the ability first; the behaviour reads its id from the static field this
            // call fills.
            BloodRecompenseAPI.Init();
            BloodRecompenseRegistry.Init();

            Log.LogInfo("Blood Recompense ability initialized.");
        }
    }
}
