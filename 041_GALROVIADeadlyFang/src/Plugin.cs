/*
 * On Awake, logs a start message, registers the Deadly Fang ability through DeadlyFangAPI.Init,
 * then logs completion.
 */
using BepInEx;
using InscryptionAPI.Card;
using UnityEngine;

namespace GALROVIA.DeadlyFang
{
    [BepInPlugin("GALROVIA.DeadlyFang", "LanriRia Fang", "1.0.0")]
    public class Plugin : BaseUnityPlugin
    {
        void Awake()
        {
            Debug.Log("[GALROVIA] Initializing Deadly Fang...");

            DeadlyFangAPI.Init();

            Debug.Log("[GALROVIA] Deadly Fang initialized.");
        }
    }
}
