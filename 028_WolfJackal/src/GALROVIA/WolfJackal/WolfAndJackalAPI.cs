/*
 * Builds the Wolf and Warg ability and registers it at startup. The result goes into a static
 * field that every patch and the behaviour class read for the ability id, so Init must run before
 * any of them, and the field stays null until then.
 */
using UnityEngine;
using DiskCardGame;
using InscryptionAPI.Card;
using InscryptionAPI.Helpers;
using System.Collections.Generic;
using System.Reflection;

namespace GALROVIA.WolfJackal
{
    public static class WolfAndJackalAPI
    {
        public static AbilityManager.FullAbility ability;

        public static void Init()
        {
            AbilityInfo info = ScriptableObject.CreateInstance<AbilityInfo>();

            info.name = "WolfAndWarg";
            info.rulebookName = "Wolf and Warg";
            info.metaCategories =
                new List<AbilityMetaCategory>
                {
                    AbilityMetaCategory.Part1Rulebook
                };

            info.powerLevel = 5;
            info.opponentUsable = false;
            info.canStack = false;

            Texture icon =
                TextureHelper.GetImageAsTexture(
                    "GalroVia_WolfAndWarg.png",
                    FilterMode.Point
                );

            // The rulebook description is written by reflection into a non-public field. If that
            // field is not found, the ability gets no description but registration still goes
            // ahead.
            FieldInfo ruleField =
                typeof(AbilityInfo).GetField(
                    "rulebookDescription",
                    BindingFlags.NonPublic | BindingFlags.Instance
                );

            if (ruleField != null)
            {
                ruleField.SetValue(
                    info,
                    "When another sigil on [creature] triggers, it triggers an additional time."
                );
            }

            // Ties the info, the behaviour type and the icon together under the GALROVIA guid. The
            // returned entry's Id is what every check in the patches compares against.
            ability =
                AbilityManager.Add(
                    "GALROVIA",
                    info,
                    typeof(WolfAndJackalBehaviour),
                    icon
                );

            Debug.Log("WolfAndWarg registered ID=" + ability.Id);
        }
    }
}
