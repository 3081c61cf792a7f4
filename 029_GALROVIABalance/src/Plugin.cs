/*
 * BepInEx plugin whose Awake registers the Balance ability when Unity loads it.
 */
using BepInEx;

namespace GALROVIA.Balance;

[BepInPlugin("GALROVIA.Balance", "GALROVIA Balance", "1.0.0")]
public class Plugin : BaseUnityPlugin
{
    private void Awake()
    {
        BalanceAPI.Init();
        Logger.LogInfo("GALROVIA Balance loaded.");
    }
}
