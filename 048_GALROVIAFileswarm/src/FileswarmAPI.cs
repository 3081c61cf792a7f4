/*
 * Builds one card ability and registers it with the InscryptionAPI. It creates an AbilityInfo,
 * sets its rulebook text and icons, adds it under the "GALROVIA" guid bound to FileswarmBehaviour,
 * and copies the assigned Ability id into FileswarmBehaviour.ability. Init must run before any
 * card uses the sigil, because the behaviour's Ability property reads that static field.
 */
using System.Collections.Generic;
using System.Reflection;
using DiskCardGame;
using UnityEngine;
using InscryptionAPI.Card;
using InscryptionAPI.Helpers;

namespace GALROVIA.Fileswarm;

public static class FileswarmAPI
{
    /// <summary>
    /// Holds the registration result and stays null until Init runs.
    /// </summary>
    public static AbilityManager.FullAbility ability;

    public static void Init()
    {
        AbilityInfo info = ScriptableObject.CreateInstance<AbilityInfo>();
        info.name = "Fileswarm";
        info.rulebookName = "Fileswarm";
        info.metaCategories = new List<AbilityMetaCategory>
        {
            AbilityMetaCategory.Part1Rulebook
        };
        info.powerLevel = 4;
        info.opponentUsable = false;
        info.canStack = false;

        Texture battleIcon = TextureHelper.GetImageAsTexture(
            "GalroVia_Fileswarm.png",
            FilterMode.Point
        );

        Texture2D pixelIconTex = TextureHelper.GetImageAsTexture(
            "GalroVia_Fileswarm_px.png",
            FilterMode.Point
        );

        // The pixel sprite is set only when the texture loaded, with its pivot at the centre.
        if (pixelIconTex != null)
        {
            info.pixelIcon = Sprite.Create(
                pixelIconTex,
                new Rect(0, 0, pixelIconTex.width, pixelIconTex.height),
                new Vector2(0.5f, 0.5f)
            );
        }

        // The description is written by reflection because the field is non-public; if the lookup
        // finds nothing, the text is skipped.
        FieldInfo rulebookDescField = typeof(AbilityInfo).GetField(
            "rulebookDescription",
            BindingFlags.Instance | BindingFlags.NonPublic
        );

        if (rulebookDescField != null)
        {
            rulebookDescField.SetValue(info, "When an ally dies, [creature] summons a card in its place.");
        }

        ability = AbilityManager.Add(
            "GALROVIA",
            info,
            typeof(FileswarmBehaviour),
            battleIcon
        );

        FileswarmBehaviour.ability = ability.Id;
    }
}
