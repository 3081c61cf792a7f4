/*
 * Registers one ability with the Inscryption API. It builds the ability's info, loads its icon,
 * writes the rulebook text by reflection and keeps the returned FullAbility in a static field. The
 * behaviour class reads its Ability id from that field, so Init must run before that id is read.
 */
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;
using DiskCardGame;
using InscryptionAPI.Card;
using UnityEngine;
using InscryptionAPI.Helpers.Extensions;
using InscryptionAPI.Helpers;

namespace GALROVIA.DevouringMaw
{
    public static class DevouringMawAPI
    {
        public static AbilityManager.FullAbility ability;
        public static void Init()
        {
            AbilityInfo info = ScriptableObject.CreateInstance<AbilityInfo>();
            info.name         = "Devouring Maw";
            info.rulebookName = "Devouring Maw";
            info.metaCategories = new List<AbilityMetaCategory> { AbilityMetaCategory.Part1Rulebook };
            info.powerLevel    = 5;
            info.opponentUsable = false;

            var tex = TextureHelper.GetImageAsTexture("GalroVia_Devouring_Maw.png");

            // The description is written through reflection to the non-public instance field; if
            // the field is not found, the text stays unset and no error is raised.
            var descField = typeof(AbilityInfo).GetField("rulebookDescription",
                BindingFlags.NonPublic | BindingFlags.Instance);
            if (descField != null)
                descField.SetValue(info,
                    "When [creature] kills a creature, it gains that creature's Power, Health, and sigils.");

            // The returned entry ties the info, the behaviour type and the icon together under the
            // "GALROVIA" key.
            ability = AbilityManager.Add("GALROVIA", info, typeof(DevouringMawBehaviour), tex);
        }
    }
}
