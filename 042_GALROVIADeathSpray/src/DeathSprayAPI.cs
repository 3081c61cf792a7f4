/*
 * Builds the Death Spray ability definition, sets its rulebook text, and registers it with the
 * ability manager under the GALROVIA identifier. The registered result is kept in a static field,
 * which stays null until Init runs, and the behaviour class reads its Id from there.
 */
using DiskCardGame;
using InscryptionAPI.Card;
using InscryptionAPI.Helpers;
using System.Reflection;
using UnityEngine;

namespace GALROVIA.DeathSpray;

public static class DeathSprayAPI
{
    public static AbilityManager.FullAbility ability;

    public static void Init()
    {
        AbilityInfo info = ScriptableObject.CreateInstance<AbilityInfo>();
        info.name = "Death Spray";
        info.rulebookName = "Death Spray";
        info.metaCategories =
        [
            AbilityMetaCategory.Part1Rulebook,
            AbilityMetaCategory.Part1Modular
        ];
        info.powerLevel = 4;
        info.opponentUsable = true;

        Texture icon = TextureHelper.GetImageAsTexture("JalbeNix_Spray.png");

        // The description field is not public, so it is set by reflection; if no field by that
        // name is found, the text stays unset and registration still goes ahead.
        FieldInfo descField = typeof(AbilityInfo).GetField("rulebookDescription", BindingFlags.Instance | BindingFlags.NonPublic);
        if (descField != null)
        {
            descField.SetValue(info, "When [creature] dies, it gives 4 Poison to a random enemy.");
        }

        ability = AbilityManager.Add("GALROVIA", info, typeof(DeathSprayBehaviour), icon);
    }
}
