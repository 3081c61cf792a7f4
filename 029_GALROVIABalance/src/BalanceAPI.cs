/*
 * Creates the Balance ability's data at start-up and registers it with the card API's ability
 * manager, along with its icon and behaviour class. It then copies the assigned id into
 * BalanceBehaviour, so Init must run before any card with the ability triggers.
 */
using System.Collections.Generic;
using System.Reflection;
using DiskCardGame;
using InscryptionAPI.Card;
using InscryptionAPI.Helpers;
using UnityEngine;

namespace GALROVIA.Balance;

public static class BalanceAPI
{
    public static AbilityManager.FullAbility ability;

    public static void Init()
    {
        AbilityInfo info = ScriptableObject.CreateInstance<AbilityInfo>();
        info.name = "Balance";
        info.rulebookName = "Balance";
        info.metaCategories = new List<AbilityMetaCategory> { AbilityMetaCategory.Part1Rulebook };
        info.powerLevel = 5;
        info.opponentUsable = false;
        info.canStack = false;

        Texture image = TextureHelper.GetImageAsTexture("GalroVia_Balance.png");

        // rulebookDescription is set by reflection as a non-public instance field. If the lookup
        // returns null, the ability is registered without that text.
        FieldInfo rulebookDescriptionField = typeof(AbilityInfo).GetField(
            "rulebookDescription", BindingFlags.NonPublic | BindingFlags.Instance);
        if (rulebookDescriptionField != null)
        {
            rulebookDescriptionField.SetValue(
                info,
                "When a creature is played, [creature] balances its stats, giving allies the highest value and enemies the lowest value.");
        }

        ability = AbilityManager.Add("GALROVIA", info, typeof(BalanceBehaviour), image);
        BalanceBehaviour.ability = ability.Id;
    }
}
