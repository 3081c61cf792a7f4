/*
 * Registers the Shell Defense ability by calling ShellDefenseAPI.Init when BepInEx runs Awake.
 */
using BepInEx;
using UnityEngine;

namespace GALROVIA.ShellDefense
{
    [BepInPlugin("GALROVIA.ShellDefense.New", "GALROVIA Shell Defense", "2.0.0")]
    public class Plugin : BaseUnityPlugin
    {
        private void Awake()
        {
            ShellDefenseAPI.Init();
            Debug.Log("[GALROVIA] Shell Defense loaded.");
        }
    }
}
