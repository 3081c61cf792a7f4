/*
 * Creates the Tempest ability definition and registers it under the GALROVIA prefix with its icon
 * and TempestBehaviour. Rulebook categories and description are set on the same info object after
 * registration.
 */
using System.Collections.Generic;
using System.Reflection;
using DiskCardGame;
using InscryptionAPI.Helpers;
using InscryptionAPI.Card;
using UnityEngine;

namespace GALROVIA.Tempest
{
    public class TempestAPI
    {
        /// <summary>
        /// Holds the registered entry. TempestBehaviour reads its Id to report which ability it
        /// implements.
        /// </summary>
        public static AbilityManager.FullAbility ability;
        public static void Init()
        {
            AbilityInfo info = ScriptableObject.CreateInstance<AbilityInfo>();

            info.name = "Tempest";
            info.rulebookName = "Tempest";
            info.powerLevel = 4;

            Texture2D tex = TextureHelper.GetImageAsTexture("GalroVia_Tempest.png", FilterMode.Point);

            ability = AbilityManager.Add("GALROVIA", info, typeof(TempestBehaviour), tex);

            info.metaCategories = new List<AbilityMetaCategory>() { AbilityMetaCategory.Part1Rulebook, AbilityMetaCategory.MagnificusRulebook };
            // The description is written to the non-public field by reflection. If the lookup
            // returns null, no description is set.
            FieldInfo rulebookField = typeof(AbilityInfo).GetField("rulebookDescription", BindingFlags.Instance | BindingFlags.NonPublic);

            if (rulebookField != null)

                rulebookField.SetValue(info, "For each flying ally, [creature] attacks an additional time.");
        }
    }
}
