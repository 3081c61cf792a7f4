namespace GALROVIA.Frenzy;

using System.Collections.Generic;
using System.Linq;
using System.Reflection;

using UnityEngine;

using DiskCardGame;

using InscryptionAPI.Helpers;
using InscryptionAPI.Card;

// Custom ability for Inscryption that moves a creature after it kills another creature.
public static class FrenzyAPI
{
    // Stores the registered ability object so the behaviour can reference this ability's ID.
    public static AbilityManager.FullAbility ability;

    // Creates and registers the ability when the mod initializes.
    public static void Init()
    {
        // Creates the ability information object used by Inscryption.
        AbilityInfo info = ScriptableObject.CreateInstance<AbilityInfo>();

        // Sets the internal Unity object name for the ability.
        info.name = "Frenzy";

        // Sets the name shown in the game's rulebook.
        info.rulebookName = "Frenzy";

        // Defines which rulebook categories this ability belongs to.
        info.metaCategories = new List<AbilityMetaCategory>
        {
            AbilityMetaCategory.Part1Rulebook,
            AbilityMetaCategory.Part1Modular
        };

        // Sets the strength power level of the ability.
        info.powerLevel = 5;

        // Allows the opponent to have this ability when appropriate.
        info.opponentUsable = true;

        // Prevents the ability from stacking multiple times.
        info.canStack = false;

        // Loads the ability icon.
        Texture2D tex = TextureHelper.GetImageAsTexture("GalroVia_Frenzy.png");

        // Uses reflection to set the rulebook description because it is not exposed publicly.
        FieldInfo rulebookDescriptionField = typeof(AbilityInfo).GetField("rulebookDescription", BindingFlags.Instance | BindingFlags.NonPublic);

        // Adds the rulebook text only if the field was found successfully.
        if (rulebookDescriptionField != null)
        {
            // The reflection lookup can come back null, in which case the ability registers with
            // no rulebook text rather than failing. The [creature] placeholder is left as written
            // for the game to fill in.
            rulebookDescriptionField.SetValue(info, "When [creature] kills another creature, it moves.");
        }

        // Registers the ability with the API and connects it to the behaviour class.
        ability = AbilityManager.Add("GALROVIA", info, typeof(FrenzyBehaviour), tex);
    }
}
