/*
 * Registers a "Sweep" ability with the Inscryption API. It builds an AbilityInfo, loads its icon,
 * sets the rulebook text through reflection on a non-public field, and registers the ability with
 * SweepBehaviour. The returned FullAbility is kept in a static field that the Harmony patches read
 * for the ability id, so Init must run before any of them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using DiskCardGame;
using InscryptionAPI.Card;
using InscryptionAPI.Helpers;
using UnityEngine;

namespace GALROVIA.Sweep;

public static class SweepAPI
{
    /// <summary>
    /// Null until Init runs, so reading the Id here before registration would throw.
    /// </summary>
    public static AbilityManager.FullAbility ability;

    public static void Init()
    {
        var info = ScriptableObject.CreateInstance<AbilityInfo>();
        info.name = "Sweep";
        info.rulebookName = "Sweep";
        info.metaCategories = new List<AbilityMetaCategory> { AbilityMetaCategory.Part1Rulebook, AbilityMetaCategory.Part1Modular };
        info.powerLevel = 5;
        info.opponentUsable = true;

        Texture icon = TextureHelper.GetImageAsTexture("GalroVia_Sweep.png", FilterMode.Point);

        // The field is looked up as non-public, and if it isn't found the description is silently
        // left unset.
        var descField = typeof(AbilityInfo).GetField("rulebookDescription", BindingFlags.NonPublic | BindingFlags.Instance);
        if (descField != null)
            descField.SetValue(info, "When [creature] attacks, it deals 1 damage to all enemy creatures.");

        // The Id that SweepBehaviour and the patches compare against comes from this returned
        // FullAbility.
        ability = AbilityManager.Add("GALROVIA", info, typeof(SweepBehaviour), icon);

        // Mark as learned so it shows in the rulebook
        if (!ProgressionData.Data.learnedAbilities.Contains(ability.Id))
            ProgressionData.Data.learnedAbilities.Add(ability.Id);
    }
}

public class SweepBehaviour : AbilityBehaviour
{
    /// <summary>
    /// Only the id is supplied here, and the sweep effect itself comes from the Harmony patches.
    /// </summary>
    public override Ability Ability => SweepAPI.ability.Id;
}
