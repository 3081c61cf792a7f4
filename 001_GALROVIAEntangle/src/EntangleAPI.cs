/*
 * Registers the Entangle ability: Init fills an AbilityInfo, passes it to AbilityManager.Add with
 * EntangleBehaviour and the icon, and stores the result in a static field that EntangleBehaviour
 * reads for its id, so Init must run first.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using DiskCardGame;
using InscryptionAPI.Card;
using InscryptionAPI.Helpers;
using UnityEngine;

namespace GALROVIA.Entangle;

public static class EntangleAPI
{
    public static AbilityManager.FullAbility ability;

    public static void Init()
    {
        var info = ScriptableObject.CreateInstance<AbilityInfo>();
        info.name = "Entangle";
        info.rulebookName = "Entangle";
        info.metaCategories = new List<AbilityMetaCategory> { AbilityMetaCategory.Part1Rulebook, AbilityMetaCategory.Part1Modular };
        info.powerLevel = 3;
        info.opponentUsable = true;
        info.canStack = false;

        Texture tex = TextureHelper.GetImageAsTexture("GalroVia_Entangle.png");
        Texture2D pixTex = TextureHelper.GetImageAsTexture("GalroVia_Entangle_px.png");
        if (pixTex != null)
            info.pixelIcon = Sprite.Create(pixTex, new Rect(0, 0, pixTex.width, pixTex.height), new Vector2(0.5f, 0.5f));

        // Written by reflection to the non-public field; if that field is absent, the
        // null-conditional skips the write.
        typeof(AbilityInfo).GetField("rulebookDescription", BindingFlags.NonPublic | BindingFlags.Instance)?
            .SetValue(info, "When [creature] is killed, the creature that killed it permanently loses 2 attack.");

        ability = AbilityManager.Add(
            "GALROVIA",
            info,
            typeof(EntangleBehaviour),
            tex
        );

        // The Contains check keeps repeated Init calls from adding a duplicate learned entry.
        if (!ProgressionData.Data.learnedAbilities.Contains(ability.Id))
            ProgressionData.Data.learnedAbilities.Add(ability.Id);
    }
}
