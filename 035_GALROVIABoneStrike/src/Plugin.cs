/*
 * BepInEx entry point that registers the ability first and then applies every Harmony patch in
 * this assembly.
 */
using BepInEx;
using HarmonyLib;

namespace GALROVIA.BoneStrike
{
    [BepInPlugin(
        "GALROVIA.BoneStrike",
        "GALROVIA Bone Strike",
        "1.0.0"
    )]
    public class Plugin : BaseUnityPlugin
    {
        private void Awake()
        {
            BoneStrikeAPI.Init();

            Harmony harmony = new Harmony("GALROVIA.BoneStrike");
            harmony.PatchAll();
        }
    }
}
