/*
 * Awake applies every Harmony patch in the assembly, including the GetOpposingSlots postfix, and
 * then registers the ability that the postfix reads.
 */
using BepInEx;
using HarmonyLib;

namespace GALROVIA.Hallucinogenic
{
    [BepInPlugin(GUID, NAME, VERSION)]
    public class Plugin : BaseUnityPlugin
    {
        public const string GUID = "GALROVIA.Hallucinogenic";
        public const string NAME = "GALROVIA Hallucinogenic";
        public const string VERSION = "1.0.0";

        private void Awake()
        {
            var harm = new Harmony(GUID);
            harm.PatchAll();
            HallucinogenicAPI.Init();
        }
    }
}
