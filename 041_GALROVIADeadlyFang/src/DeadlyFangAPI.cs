/*
 * Builds the Deadly Fang ability definition, sets its rulebook text through reflection and
 * registers it with the InscryptionAPI ability manager under the GALROVIA prefix. The result is
 * kept in a static field that DeadlyFangBehaviour reads for its ability id, so Init must run
 * before that id is read.
 */
using DiskCardGame;
using InscryptionAPI.Card;
using InscryptionAPI.Helpers;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

namespace GALROVIA.DeadlyFang
{
    public static class DeadlyFangAPI
    {
        /// <summary>
        /// Null until Init runs; then holds the registered ability and its id.
        /// </summary>
        public static AbilityManager.FullAbility ability;

        public static void Init()
        {
            AbilityInfo info = ScriptableObject.CreateInstance<AbilityInfo>();
            info.name = "Deadly Fang";
            info.rulebookName = "Deadly Fang";
            info.metaCategories = new List<AbilityMetaCategory>
            {
                AbilityMetaCategory.Part1Rulebook,
                AbilityMetaCategory.Part1Modular
            };
            info.powerLevel = 3;
            info.opponentUsable = true;
            info.canStack = false;

            Texture image = TextureHelper.GetImageAsTexture("LanriRia_Fang.png", FilterMode.Point);

            // Try to set the rulebook description
            FieldInfo field = typeof(AbilityInfo).GetField("rulebookDescription", BindingFlags.Instance | BindingFlags.NonPublic);
            // If the lookup fails, the ability still registers, just without a description.
            if (field != null)
            {
                field.SetValue(info, "When [creature] attacks, it gives Poison equal to 4 minus its Power to the target.");
            }

            ability = AbilityManager.Add(
                "GALROVIA",
                info,
                typeof(DeadlyFangBehaviour),
                image
            );
        }
    }
}
