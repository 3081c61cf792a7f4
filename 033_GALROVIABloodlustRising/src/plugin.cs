/*
 * BepInEx calls Awake when it loads this plugin, and Awake registers the sigil through
 * BloodlustRisingAPI.Init.
 */
using BepInEx;
using BepInEx.Configuration;
using DiskCardGame;
using GALROVIA.BloodlustRising;

namespace GALROVIA.BloodlustRising
{
    [BepInPlugin("GALROVIA.BloodlustRising", "TalraRa Rising", "1.0.0")]
    public class Plugin : BaseUnityPlugin
    {
        private void Awake()
        {
            BloodlustRisingAPI.Init();
        }
    }
}
