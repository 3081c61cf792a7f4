/*
 * Builds and registers the Split ability when the plugin loads. It fills an AbilityInfo, loads the
 * icon texture and sets the rulebook description. The result is stored in a static field that
 * SplitBehaviour reads for its ability id.
 */
using System.Collections.Generic;
using DiskCardGame;
using BepInEx;
using InscryptionAPI.Card;
using InscryptionAPI.Helpers;
using UnityEngine;

namespace GALROVIA.Split;

public static class SplitAPI
{
    /// <summary>
    /// Null until Init has run, so SplitBehaviour.Ability needs Init to run first.
    /// </summary>
    public static AbilityManager.FullAbility ability;

    public static void Init()
    {
        AbilityInfo abilityInfo = ScriptableObject.CreateInstance<AbilityInfo>();
        abilityInfo.name = "Split";
        abilityInfo.rulebookName = "Split";
        abilityInfo.metaCategories = new List<AbilityMetaCategory>() { AbilityMetaCategory.Part1Rulebook };
        abilityInfo.powerLevel = 5;
        abilityInfo.opponentUsable = false;

        Texture abilityTexture = TextureHelper.GetImageAsTexture("GalroVia_Split.png", FilterMode.Point);

        // The description goes into a non-public instance field through reflection; if that field
        // is not found, registration still goes ahead without the text.
        var fieldInfo = typeof(AbilityInfo).GetField("rulebookDescription",
            System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
        if (fieldInfo != null)
            fieldInfo.SetValue(abilityInfo, "When [creature] dies, place a Split card on its left and right. The Split card's stats are half of this card's.");

        ability = AbilityManager.Add("GALROVIA", abilityInfo, typeof(SplitBehaviour), abilityTexture);
    }
}
