/*
 * Builds the Raid ability and registers it with the Inscryption API when Init is called. The
 * result goes into a static field that RaidBehaviour reads for its ability id, so Init must run
 * before any card uses that id.
 */
using DiskCardGame;
using UnityEngine;
using System.Reflection;
using System.Collections.Generic;
using InscryptionAPI.Helpers;
using InscryptionAPI.Card;

namespace GALROVIA.Raid
{
    public static class RaidAPI
    {
        /// <summary>
        /// Null until Init runs; it then holds the registered ability, including the Id that
        /// RaidBehaviour reports.
        /// </summary>
        public static AbilityManager.FullAbility ability;

        public static void Init()
        {
            AbilityInfo info = ScriptableObject.CreateInstance<AbilityInfo>();
            info.name = "Raid";
            info.rulebookName = "Raid";
            info.metaCategories = new List<AbilityMetaCategory>
            {
                AbilityMetaCategory.Part1Rulebook,
                AbilityMetaCategory.Part1Modular
            };
            info.powerLevel = 4;
            info.opponentUsable = true;
            info.canStack = false;

            Texture artwork = TextureHelper.GetImageAsTexture("GalroVia_Raid.png", FilterMode.Point);

            // The description is set through the non-public rulebookDescription field by
            // reflection; if the lookup finds no such field, the ability is still added, just
            // without a description.
            FieldInfo rulebookDescField = typeof(AbilityInfo).GetField("rulebookDescription", BindingFlags.NonPublic | BindingFlags.Instance);
            if (rulebookDescField != null)
            {
                rulebookDescField.SetValue(info, "When [creature] is played, it gains 2 Speed. Then, at the end of each turn, it gains 2 Speed.");
            }

            // The "GALROVIA" prefix plus the name forms the ability's identity, so renaming either
            // gives a different ability.
            ability = AbilityManager.Add("GALROVIA", info, typeof(RaidBehaviour), artwork);
        }
    }
}
