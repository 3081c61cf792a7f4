/*
 * Builds the Parasite ability and registers it. It fills an AbilityInfo, loads an icon by file
 * name, sets the rulebook text and passes everything to AbilityManager.Add. The returned
 * FullAbility and the ability id go into static fields, which other code can read once Init has
 * run.
 */
using System.Collections.Generic;
using System.Reflection;
using InscryptionAPI.Card;
using InscryptionAPI.Helpers;
using DiskCardGame;
using UnityEngine;

namespace GALROVIA.Parasite
{
    public static class ParasiteAPI
    {
        public static AbilityManager.FullAbility ability;
        public static Ability ParasiteAbility;

        public static void Init()
        {
            AbilityInfo info = ScriptableObject.CreateInstance<AbilityInfo>();
            info.name = "Parasite";
            info.rulebookName = "Parasite";
            info.metaCategories = new List<AbilityMetaCategory> { AbilityMetaCategory.Part1Rulebook };
            info.powerLevel = 2;
            info.opponentUsable = false;
            info.canStack = false;

            Texture icon = TextureHelper.GetImageAsTexture("GalroVia_Parasite.png");
            // The rulebook text is written through reflection into a non-public instance field. If
            // GetField finds no such field, the ability is still registered but without that text.
            FieldInfo fi = typeof(AbilityInfo).GetField("rulebookDescription", BindingFlags.NonPublic | BindingFlags.Instance);
            if (fi != null)
                fi.SetValue(info, "When [creature] takes damage, create a card in hand.");

            ability = AbilityManager.Add("GALROVIA", info, typeof(ParasiteBehaviour), icon);
            // Read only after Add, which sets info.ability to the id the manager assigned.
            ParasiteAbility = info.ability;
        }
    }
}
