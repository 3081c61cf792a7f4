/*
 * Builds the ability's AbilityInfo and registers it with its behaviour type and icon texture. It
 * then fills in the rulebook category and description on that same info object after registration.
 */
using DiskCardGame;
using InscryptionAPI.Card;
using System.Collections.Generic;
using InscryptionAPI.Helpers;
using UnityEngine;

namespace GALROVIA.WindsBlessing;

public class WindBlessingAPI
{
    public static AbilityManager.FullAbility ability;

    public static void Init()
    {
        var abilityInfo = ScriptableObject.CreateInstance<AbilityInfo>();

        abilityInfo.name = "WindsBlessing";
        abilityInfo.rulebookName = "Wind's Blessing";
        abilityInfo.powerLevel = 5;

        Texture2D windTexture = TextureHelper.GetImageAsTexture("FenteVos_Blessing.png");

        // The returned FullAbility is stored statically so the behaviour's Ability property can
        // read its Id, so Init must run before any card uses the ability.
        ability = AbilityManager.Add(
            "GALROVIA",
            abilityInfo,
            typeof(WindBlessingBehaviour),
            windTexture
        );

        abilityInfo.metaCategories = new List<AbilityMetaCategory>
        {
            AbilityMetaCategory.Part1Rulebook
        };

        // The description goes into a non-public instance field through reflection, and if that
        // field is not found the description is left unset.
        var rulebookField = typeof(AbilityInfo).GetField(
            "rulebookDescription",
            System.Reflection.BindingFlags.Instance |
            System.Reflection.BindingFlags.NonPublic
        );

        if (rulebookField != null)
        {
            rulebookField.SetValue(
                abilityInfo,
                "At the start of the turn, [creature] grants Wind Blessing to itself and adjacent creatures."
            );
        }
    }
}
