/*
 * BepInEx entry point. In Awake it registers the custom tribes and card tribe edits, applies every
 * Harmony patch attribute in this assembly, then installs the card background prefix.
 */
using BepInEx;
using BepInEx.Logging;
using HarmonyLib;

namespace GALROVIA.Tribes
{
    /// <summary>
    /// Other plugin dependencies must be loaded first, since this plugin calls into GALROVIA.Pelt.
    /// </summary>
    [BepInPlugin("GALROVIA.Tribes", "GALROVIA Tribes", "1.0.0")]
    [BepInDependency("GALROVIA.Pelt")]
    public class Plugin : BaseUnityPlugin
    {
        public static ManualLogSource Log;

        public const string GUID = "GALROVIA.Tribes";

        private void Awake()
        {
            Log = Logger;
            Log.LogInfo("GALROVIA Tribes loading...");

            TribesAPI.Init();

            var harmony = new Harmony(GUID);
            harmony.PatchAll();
            // A second Harmony instance with the same ID installs the background prefix by hand
            // rather than through attributes.
            GALROVIA.Pelt.CardBackgroundPatch.Initialize(new Harmony(GUID));

            Log.LogInfo("GALROVIA Tribes loaded.");
        }
    }
}
