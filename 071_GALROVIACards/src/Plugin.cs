/*
 * Registers a fixed list of cards under the "GALROVIA" prefix so that code elsewhere can look them
 * up by internal name, as PurePelt does with GALROVIA_PURE_PELT. Each call passes the prefix, the
 * internal name, the display name, then attack and health. No cost, sigil, tribe or metacategory
 * is set, so these cards carry only their stats. Most are 1/1; the pelts, Grave, Consumable
 * Squirrel, Bell Toes and Shrubgrass have 0 attack.
 */
using BepInEx;
using InscryptionAPI.Card;

namespace GALROVIA.Cards
{
    /// <summary>
    /// The cards that the other parts name but no file defines, with plain stats. Its GUID sorts before every
    /// part's, so the cards exist before any part starts, even one a dependency loads early.
    /// </summary>
    [BepInPlugin("GALROVIA.AllCards", "GALROVIA Cards", "1.0.0")]
    public class Plugin : BaseUnityPlugin
    {
        /// <summary>
        /// Runs once when BepInEx loads the plugin. Every card is added here in one pass, so any
        /// lookup by one of these names made after Awake can find it.
        /// </summary>
        private void Awake()
        {
            CardManager.New("GALROVIA", "GALROVIA_BEE_QUEEN", "Bee Queen", 1, 1);
            CardManager.New("GALROVIA", "GALROVIA_WIND_PTEROSAUR", "Wind Pterosaur", 1, 1);
            // The three pelts are 0/1. The Pure Pelt below is the card PurePelt.Initialize
            // fetches; if it were removed, that pelt would log an error and not be registered.
            CardManager.New("GALROVIA", "GALROVIA_BROKEN_PELT", "Broken Pelt", 0, 1);
            CardManager.New("GALROVIA", "GALROVIA_HOLY_PELT", "Holy Pelt", 0, 1);
            CardManager.New("GALROVIA", "GALROVIA_PURE_PELT", "Pure Pelt", 0, 1);
            CardManager.New("GALROVIA", "GALROVIA_PUPPET", "Puppet", 1, 2);
            CardManager.New("GALROVIA", "GALROVIA_CONSUMABLE_SQUIRREL", "Consumable Squirrel", 0, 1);
            CardManager.New("GALROVIA", "GALROVIA_RAT_EMPEROR", "Rat Emperor", 1, 1);
            CardManager.New("GALROVIA", "GALROVIA_BROKEN_FLESH", "Broken Flesh", 1, 1);
            // This card has a different prefix in its internal name but the same display name as
            // GALROVIA_WIND_PTEROSAUR. Both are registered as separate cards and are found only by
            // their own internal names.
            CardManager.New("GALROVIA", "FENTEVO_PTEROSAUR", "Wind Pterosaur", 1, 1);
            CardManager.New("GALROVIA", "GALROVIA_WORM", "Worm", 1, 1);
            // Bell Toes, like Shrubgrass and Puppet, has 2 health where most entries have 1.
            CardManager.New("GALROVIA", "GALROVIA_BELL_TOES", "Bell Toes", 0, 2);
            CardManager.New("GALROVIA", "GALROVIA_ABERRATION_FLESH", "Aberration Flesh", 1, 1);
            CardManager.New("GALROVIA", "GALROVIA_BEE_WORKER", "Bee Worker", 1, 1);
            CardManager.New("GALROVIA", "GALROVIA_DART_FROG", "Dart Frog", 1, 1);
            CardManager.New("GALROVIA", "GALROVIA_ANTELOPE", "Antelope", 1, 1);
            CardManager.New("GALROVIA", "GALROVIA_LYNX", "Lynx", 1, 1);
            CardManager.New("GALROVIA", "GALROVIA_CAT_OF_ULTHAR", "Cat Of Ulthar", 1, 1);
            CardManager.New("GALROVIA", "GALROVIA_FILES", "Files", 1, 1);
            CardManager.New("GALROVIA", "GALROVIA_BONEGULL", "Bonegull", 1, 1);
            CardManager.New("GALROVIA", "GALROVIA_STAG_BEETLE", "Stag Beetle", 1, 1);
            // The display names are kept exactly as written, including lower-case words such as
            // "Mantis shrimp", "Gulper eel" and "Marvelous bear"; only the internal name is used
            // for lookups.
            CardManager.New("GALROVIA", "GALROVIA_MANTIS_SHRIMP", "Mantis shrimp", 1, 1);
            CardManager.New("GALROVIA", "GALROVIA_HONEY_BADGER", "Honey Badger", 1, 1);
            CardManager.New("GALROVIA", "GALROVIA_SNAIL", "Snail", 1, 1);
            CardManager.New("GALROVIA", "GALROVIA_TRICERATOPS", "Triceratops", 1, 1);
            CardManager.New("GALROVIA", "GALROVIA_OSTRICH", "Ostrich", 1, 1);
            CardManager.New("GALROVIA", "GALROVIA_CHEETAH", "Cheetah", 1, 1);
            CardManager.New("GALROVIA", "GALROVIA_SILVERFISH", "Silverfish", 1, 1);
            CardManager.New("GALROVIA", "GALROVIA_SEAGULL", "Seagull", 1, 1);
            CardManager.New("GALROVIA", "GALROVIA_WHITE_WOLF", "White Wolf", 1, 1);
            CardManager.New("GALROVIA", "GALROVIA_CRYSTALLINE_ORCHID", "Crystalline Orchid", 1, 1);
            CardManager.New("GALROVIA", "GALROVIA_OWL", "Owl", 1, 1);
            CardManager.New("GALROVIA", "GALROVIA_BOAR", "Boar", 1, 1);
            CardManager.New("GALROVIA", "GALROVIA_SHOEBILL", "Shoebill", 1, 1);
            CardManager.New("GALROVIA", "GALROVIA_GRAVE", "Grave", 0, 1);
            CardManager.New("GALROVIA", "GALROVIA_SHRUBGRASS", "Shrubgrass", 0, 2);
            // One of the few cards with stats other than the 1/1 default: 2/3, followed by
            // Skeleton Sellsword at 2/1.
            CardManager.New("GALROVIA", "GALROVIA_MARVELOUS_BEAR", "Marvelous bear", 2, 3);
            CardManager.New("GALROVIA", "GALROVIA_SKELETON_SELLSWORD", "Skeleton Sellsword", 2, 1);
            // The internal name says TALKING_CENTIPEDE, but the card displays only "Centipede".
            CardManager.New("GALROVIA", "GALROVIA_TALKING_CENTIPEDE", "Centipede", 1, 2);
            CardManager.New("GALROVIA", "GALROVIA_SAKURA_CAT", "Sakura Cat", 1, 1);
            CardManager.New("GALROVIA", "GALROVIA_NEPENTHES", "Nepenthes", 1, 1);
            CardManager.New("GALROVIA", "GALROVIA_STRANGLEVIEN", "Stranglevien", 1, 1);
            CardManager.New("GALROVIA", "GALROVIA_GEARGRASS", "Geargrass", 1, 1);
            CardManager.New("GALROVIA", "GALROVIA_RATATOSK", "Ratatosk", 1, 1);
            CardManager.New("GALROVIA", "GALROVIA_NIDHOGG", "Nidhogg", 1, 1);
            CardManager.New("GALROVIA", "GALROVIA_VEDRFOLNIR", "Vedrfolnir", 1, 1);
            CardManager.New("GALROVIA", "GALROVIA_HOLLOWGAZE", "Hollowgaze", 1, 1);
            CardManager.New("GALROVIA", "GALROVIA_SIREN", "Siren", 1, 1);
            CardManager.New("GALROVIA", "GALROVIA_WARG", "Warg", 1, 1);
            CardManager.New("GALROVIA", "GALROVIA_WHORLTOOTH_WORM", "Whorltooth Worm", 1, 1);
            CardManager.New("GALROVIA", "GALROVIA_WASP", "Wasp", 1, 1);
            CardManager.New("GALROVIA", "GALROVIA_GULPER_EEL", "Gulper eel", 1, 1);
            CardManager.New("GALROVIA", "GALROVIA_ARMORED_CATFISH", "Armored catfish", 1, 1);
            // The three Puppeteer cards use two different prefixes in their internal names
            // (GALROVIA_ and QUALEREL_). Each is looked up under the name written here.
            CardManager.New("GALROVIA", "GALROVIA_PUPPET_SAD", "Puppeteer Sad", 1, 1);
            CardManager.New("GALROVIA", "QUALEREL_FEAR", "Puppeteer Fear", 1, 1);
            CardManager.New("GALROVIA", "QUALEREL_HAPPY", "Puppeteer Happy", 1, 1);
            CardManager.New("GALROVIA", "GALROVIA_BLACK_PANTHER", "Black Panther", 1, 1);
            CardManager.New("GALROVIA", "GALROVIA_LION", "Lion", 1, 1);
            CardManager.New("GALROVIA", "GALROVIA_INK_ADDER", "Ink Adder", 1, 1);
            CardManager.New("GALROVIA", "GALROVIA_HUNTER_DOVE", "Hunter Dove", 1, 1);
            // Three internal names, with suffix _1, no suffix and _2, all display "Mosquito Duke".
            // Only the internal name tells them apart.
            CardManager.New("GALROVIA", "GALROVIA_MOSQUITO_DUKE_1", "Mosquito Duke", 1, 1);
            CardManager.New("GALROVIA", "GALROVIA_MOSQUITO_DUKE", "Mosquito Duke", 1, 1);
            CardManager.New("GALROVIA", "GALROVIA_MOSQUITO_DUKE_2", "Mosquito Duke", 1, 1);
            CardManager.New("GALROVIA", "GALROVIA_CRAB", "Crab", 1, 1);
            CardManager.New("GALROVIA", "GALROVIA_LOBSTER", "Lobster", 1, 1);
            CardManager.New("GALROVIA", "GALROVIA_HERMIT_CRAB", "Hermit Crab", 1, 1);
            // The cub and the grown elk are two separate cards with the same 1/1 stats.
            CardManager.New("GALROVIA", "GALROVIA_DEFORMED_ANTLER_ELK_CUB", "Deformed Antler Elk Cub", 1, 1);
            CardManager.New("GALROVIA", "GALROVIA_DEFORMED_ANTLER_ELK", "Deformed Antler Elk", 1, 1);
        }
    }
}
