/*
 * A BepInEx plugin whose Awake calls InfernoAPI.Init, registering the Inferno sigil when the
 * plugin loads, with a log line before and after.
 */
using BepInEx;
using GALROVIA.Inferno;
using UnityEngine;

namespace GALROVIA.Inferno
{
    [BepInPlugin("GALROVIA.Inferno", "GALROVIA Inferno Sigil", "1.0.0")]
    public class Plugin : BaseUnityPlugin
    {
        void Awake()
        {
            Debug.Log("[GALROVIA Inferno] Loading...");
            InfernoAPI.Init();
            Debug.Log("[GALROVIA Inferno] Loaded.");
        }
    }
}
