using BepInEx;
using HarmonyLib;

namespace GALROVIA.SmallSigils
{
    [BepInPlugin("GALROVIA.SmallSigils", "GALROVIA Small Sigils", "1.0.0")]
    public class Plugin : BaseUnityPlugin
    {
        private void Awake()
        {
            // Slow and Speed take effect when the bearer attacks, through SmallSigilAttackPatch.
            new Harmony("GALROVIA.SmallSigils").PatchAll();
            SmallSigilRulebook.Register();
            Logger.LogInfo("[GALROVIA Small Sigils] Loaded.");
        }
    }
}
