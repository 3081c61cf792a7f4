/*
 * Registers twelve ascension starter decks through the Inscryption API, each with a unique
 * identifier, a display title, an icon file name and three card names. The card lists mix plain
 * base-game names with names carrying the GALROVIA prefix, and each name is passed as a string
 * exactly as written.
 */
using InscryptionAPI.Ascension;

public static class StarterDeck
{
	/// <summary>
	/// Called once from the plugin's Awake; calling it again would call New a second time with the
	/// same identifiers.
	/// </summary>
	public static void Init()
	{
		// Arguments run identifier, title, icon file name, then the card names in the order given.
		StarterDeckManager.New("com.galrovia.hive", "Hive Will", "GALROVIA_HiveDeck.png", new[] { "Beehive", "GALROVIA_BEE_WORKER", "GALROVIA_BEE_QUEEN" });
		StarterDeckManager.New("com.galrovia.poison", "Poison", "GALROVIA_Poison.png", new[] { "Skink", "GALROVIA_DART_FROG", "Adder" });
		StarterDeckManager.New("com.galrovia.strafe", "Strafe", "GALROVIA_Strafe.png", new[] { "ElkCub", "GALROVIA_ANTELOPE", "Bull" });
		StarterDeckManager.New("com.galrovia.cat", "Cat", "GALROVIA_Cat.png", new[] { "Cat", "GALROVIA_LYNX", "GALROVIA_CAT_OF_ULTHAR" });
		StarterDeckManager.New("com.galrovia.bones", "Bones", "GALROVIA_Bones.png", new[] { "GALROVIA_FILES", "GALROVIA_BONEGULL", "Lammergeier" });
		StarterDeckManager.New("com.galrovia.attack", "Attack", "GALROVIA_Attack.png", new[] { "Mantis", "GALROVIA_STAG_BEETLE", "GALROVIA_MANTIS_SHRIMP" });
		StarterDeckManager.New("com.galrovia.shield", "Shield", "GALROVIA_Shield.png", new[] { "GALROVIA_HONEY_BADGER", "GALROVIA_SNAIL", "GALROVIA_TRICERATOPS" });
		// The Pure deck repeats one card name three times, giving three copies of that card.
		StarterDeckManager.New("com.galrovia.pure", "Pure", "GALROVIA_Pure.png", new[] { "GALROVIA_PURE_PELT", "GALROVIA_PURE_PELT", "GALROVIA_PURE_PELT" });
		StarterDeckManager.New("com.galrovia.running", "Running", "GALROVIA_Running.png", new[] { "SquirrelBall", "GALROVIA_OSTRICH", "GALROVIA_CHEETAH" });
		StarterDeckManager.New("com.galrovia.cards", "Cards", "GALROVIA_Cards.png", new[] { "SquidCards", "GALROVIA_SILVERFISH", "Cockroach" });
		StarterDeckManager.New("com.galrovia.negative", "Negative", "GALROVIA_Negative.png", new[] { "GALROVIA_SEAGULL", "GALROVIA_WHITE_WOLF", "GALROVIA_CRYSTALLINE_ORCHID" });
		StarterDeckManager.New("com.galrovia.combo", "Combo", "GALROVIA_Combo.png", new[] { "GALROVIA_OWL", "GALROVIA_BOAR", "GALROVIA_SHOEBILL" });
	}
}
