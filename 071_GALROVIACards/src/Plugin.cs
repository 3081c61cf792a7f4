using BepInEx;
using InscryptionAPI.Card;

namespace GALROVIA.Cards
{
    /// <summary>
    /// The cards that the other parts name but no file defines, with plain stats.
    /// </summary>
    [BepInPlugin("GALROVIA.Cards", "GALROVIA Cards", "1.0.0")]
    public class Plugin : BaseUnityPlugin
    {
        private void Awake()
        {
            CardManager.New("GALROVIA", "GALROVIA_BEE_QUEEN", "Bee Queen", 1, 1);
            CardManager.New("GALROVIA", "GALROVIA_WIND_PTEROSAUR", "Wind Pterosaur", 1, 1);
            CardManager.New("GALROVIA", "GALROVIA_BROKEN_PELT", "Broken Pelt", 0, 1);
            CardManager.New("GALROVIA", "GALROVIA_HOLY_PELT", "Holy Pelt", 0, 1);
            CardManager.New("GALROVIA", "GALROVIA_PURE_PELT", "Pure Pelt", 0, 1);
            CardManager.New("GALROVIA", "GALROVIA_PUPPET", "Puppet", 1, 2);
            CardManager.New("GALROVIA", "GALROVIA_CONSUMABLE_SQUIRREL", "Consumable Squirrel", 0, 1);
            CardManager.New("GALROVIA", "GALROVIA_RAT_EMPEROR", "Rat Emperor", 1, 1);
            CardManager.New("GALROVIA", "GALROVIA_BROKEN_FLESH", "Broken Flesh", 1, 1);
            CardManager.New("GALROVIA", "FENTEVO_PTEROSAUR", "Wind Pterosaur", 1, 1);
            CardManager.New("GALROVIA", "GALROVIA_WORM", "Worm", 1, 1);
            CardManager.New("GALROVIA", "GALROVIA_BELL_TOES", "Bell Toes", 0, 2);
            CardManager.New("GALROVIA", "GALROVIA_ABERRATION_FLESH", "Aberration Flesh", 1, 1);
        }
    }
}
