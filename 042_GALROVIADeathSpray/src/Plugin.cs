/*
 * BepInEx entry point that registers the Death Spray ability when the plugin loads.
 */
using BepInEx;

namespace GALROVIA.DeathSpray;

[BepInPlugin("GALROVIA.DeathSpray", "JalbeNix Spray", "1.0.0")]
public class Plugin : BaseUnityPlugin
{
    private void Awake()
    {
        DeathSprayAPI.Init();
    }
}
