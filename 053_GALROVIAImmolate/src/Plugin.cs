/*
 * BepInEx entry point: Awake runs ImmolateAPI.Init once at load, with log lines before and after
 * the registration.
 */
using BepInEx;
using UnityEngine;

namespace GALROVIA.Immolate
{
    [BepInPlugin(
        "GALROVIA.Immolate",
        "GALROVIA Immolate Sigil",
        "1.0.0"
    )]
    public class Plugin : BaseUnityPlugin
    {
        private void Awake()
        {
            Debug.Log("[GALROVIA Immolate] Loading...");

            ImmolateAPI.Init();

            Debug.Log("[GALROVIA Immolate] Loaded.");
        }
    }
}
