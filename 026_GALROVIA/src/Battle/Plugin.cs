namespace GALROVIA.Battle
{
    using BepInEx;
    using HarmonyLib;
    //using GALROVIA.Features.Card;
    using UnityEngine;

    /// <summary>
    /// A hard dependency, so GALROVIA.Tribes loads first and its TribesAPI tribes exist when the
    /// blueprints are built.
    /// </summary>
    [BepInDependency(
        "GALROVIA.Tribes",
        BepInDependency.DependencyFlags.HardDependency
    )]
    [BepInPlugin(
        "GALROVIA.Battle",
        "GALROVIA Battle",
        "1.0.0"
    )]
    public class Plugin : BaseUnityPlugin
    {
        public static Plugin Instance;

        private void Awake()
        {
            Instance = this;

            // The blueprints are built before the Harmony patches are applied.
            BattleAPI.Init();

            var harmony = new Harmony("GALROVIA.Battle");
            harmony.PatchAll();

            Logger.LogInfo("GALROVIA Battle loaded.");
        }
    }
}
