// Stand-in for the Harmony that BepInEx ships, which has one member Lib.Harmony lacks: UnpatchSelf.
namespace HarmonyLib
{
    public static class HarmonyXExtensions
    {
        /// <summary>Removes every patch this Harmony instance made.</summary>
        public static void UnpatchSelf(this Harmony harmony) => harmony.UnpatchAll(harmony.Id);
    }
}
