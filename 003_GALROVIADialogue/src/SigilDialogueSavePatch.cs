/*
 * Ties the mod's save file to the game's: after the game's save file initializes, the dialogue
 * records are reloaded, and after each game save they are written too.
 */
using HarmonyLib;
using DiskCardGame;

namespace GALROVIA.Dialogue
{
    [HarmonyPatch]
    public static class SigilDialogueSavePatch
    {
        [HarmonyPatch(
            typeof(DiskCardGame.SaveFile),
            "Initialize"
        )]
        [HarmonyPostfix]
        public static void InitializePostfix()
        {
            GALROVIA_SaveManager.Load();
        }

        [HarmonyPatch(
            typeof(DiskCardGame.SaveManager),
            "SaveToFile"
        )]
        [HarmonyPostfix]
        public static void SaveToFilePostfix(
            bool saveActiveScene)
        {
            GALROVIA_SaveManager.Save();
        }
    }
}
