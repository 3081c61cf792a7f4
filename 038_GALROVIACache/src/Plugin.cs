/*
 * On Awake, the BepInEx entry point logs a load message and then calls CacheAPI.Init inside a try
 * block. Any exception from registration is logged as an error and does not escape Awake.
 */
using BepInEx;

namespace GALROVIA.Cache
{
    [BepInPlugin("GALROVIA.Cache", "GALROVIA Cache", "1.0.0")]
    public class Plugin : BaseUnityPlugin
    {
        public const string PluginGuid = "GALROVIA.Cache";
        public const string PluginName = "GALROVIA Cache";
        public const string PluginVersion = "1.0.0";

        private void Awake()
        {
            Logger.LogInfo("[GALROVIA Cache] Plugin loaded.");

            try
            {
                CacheAPI.Init();
                Logger.LogInfo("[GALROVIA Cache] Cache initialized successfully.");
            }
            catch (System.Exception e)
            {
                Logger.LogError("[GALROVIA Cache] Failed to initialize:");
                Logger.LogError(e);
            }
        }
    }
}
