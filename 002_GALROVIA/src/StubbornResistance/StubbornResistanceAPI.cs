/*
 * Registers the Stubborn Resistance ability. It builds the AbilityInfo as a Part 1 rulebook entry
 * with power level 3 and no opponent use, loads its icon texture, and writes the non-public
 * rulebookDescription through reflection when that field is found. It then adds the ability under
 * the "GALROVIA" prefix with StubbornResistanceBehaviour. The returned FullAbility is kept in the
 * static field ability, whose Id StubbornResistanceBehaviour.Ability returns, so Init must run
 * first.
 */
using System;
using System.Collections.Generic;
using Pixelplacement;
using DiskCardGame;
using InscryptionAPI.Card;
using InscryptionAPI.Helpers;
using UnityEngine;
using Object = UnityEngine.Object;

namespace GALROVIA.StubbornResistance
{
    public static class StubbornResistanceAPI
    {
        public static AbilityManager.FullAbility ability;

        public static void Init()
        {
            var abilityInfo = ScriptableObject.CreateInstance<AbilityInfo>();
            abilityInfo.name = "Stubborn Resistance";
            abilityInfo.rulebookName = "Stubborn Resistance";
            abilityInfo.metaCategories = new List<AbilityMetaCategory>() { AbilityMetaCategory.Part1Rulebook };
            abilityInfo.powerLevel = 3;
            abilityInfo.opponentUsable = false;
            
            Texture tex = TextureHelper.GetImageAsTexture("GalroVia_Stubborn_Resistance.png");
            
            // Set rulebook description via reflection
            var descField = typeof(AbilityInfo).GetField("rulebookDescription", 
                System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
            if (descField != null)
            {
                descField.SetValue(abilityInfo, "When another creature is played, [creature] turns it into a Puppet.");
            }

            ability = AbilityManager.Add(
                "GALROVIA",
                abilityInfo,
                typeof(StubbornResistanceBehaviour),
                tex
            );
        }
    }
}
