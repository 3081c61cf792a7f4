/*
 * Builds the Bell Toes and Toe Bell sigils and registers each with the API's ability manager,
 * together with its behaviour class and icon texture. The returned FullAbility objects are stored
 * in static fields, and the two behaviours read their Id for their Ability property. Init
 * therefore has to run before either behaviour is used.
 */
using System.Collections.Generic;
using DiskCardGame;
using InscryptionAPI.Card;
using InscryptionAPI.Helpers;
using UnityEngine;

namespace GALROVIA.Jester
{
    public static class JesterAPI
    {
        public static AbilityManager.FullAbility BellToesAbility;
        public static AbilityManager.FullAbility ToeBellAbility;

        public static void Init()
        {
            AbilityInfo bellToesInfo = ScriptableObject.CreateInstance<AbilityInfo>();
            bellToesInfo.name = "Bell Toes";
            bellToesInfo.rulebookName = "Bell Toes";
            bellToesInfo.metaCategories = new List<AbilityMetaCategory>
            {
                AbilityMetaCategory.Part1Rulebook
            };
            // Bell Toes gets power level 3 and Toe Bell gets 0; neither is marked usable by the
            // opponent.
            bellToesInfo.powerLevel = 3;
            bellToesInfo.opponentUsable = false;

            Texture bellToesTexture = TextureHelper.GetImageAsTexture("GalroVia_BellToes.png", FilterMode.Point);

            // rulebookDescription is written through reflection on its non-public instance field.
            // If the lookup returns null, the description stays unset and no error is raised.
            var bellToesField = typeof(AbilityInfo).GetField(
                "rulebookDescription",
                System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance
            );
            if (bellToesField != null)
            {
                bellToesField.SetValue(bellToesInfo, "When [creature] kills, it returns to your hand and leaves a card in its place.");
            }

            // Both abilities are registered under the same "GALROVIA" prefix. Their names must stay
            // distinct, because the name is what tells them apart.
            BellToesAbility = AbilityManager.Add(
                "GALROVIA",
                bellToesInfo,
                typeof(BellToesBehaviour),
                bellToesTexture
            );

            // Toe Bell is built the same way as Bell Toes, with its own texture and description,
            // and ToeBellBehaviour as its handler.
            AbilityInfo toeBellInfo = ScriptableObject.CreateInstance<AbilityInfo>();
            toeBellInfo.name = "Toe Bell";
            toeBellInfo.rulebookName = "Toe Bell";
            toeBellInfo.metaCategories = new List<AbilityMetaCategory>
            {
                AbilityMetaCategory.Part1Rulebook
            };
            toeBellInfo.powerLevel = 0;
            toeBellInfo.opponentUsable = false;

            Texture toeBellTexture = TextureHelper.GetImageAsTexture("GalroVia_ToeBell.png", FilterMode.Point);

            var toeBellField = typeof(AbilityInfo).GetField(
                "rulebookDescription",
                System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance
            );
            if (toeBellField != null)
            {
                toeBellField.SetValue(toeBellInfo, "When [creature] dies, a chosen card from your hand is placed in its position.");
            }

            ToeBellAbility = AbilityManager.Add(
                "GALROVIA",
                toeBellInfo,
                typeof(ToeBellBehaviour),
                toeBellTexture
            );
        }
    }
}
