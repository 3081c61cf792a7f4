/*
 * Registers the Molting ability with InscryptionAPI's AbilityManager under the GALROVIA prefix,
 * with MoltingBehaviour as its handler and its icon loaded from an image file. The rulebook text
 * goes into a non-public AbilityInfo field through reflection, and the new id is added to the
 * save's learned abilities. Init fills the static ability field, so it must run before that field
 * is read.
 */
using DiskCardGame;
using InscryptionAPI.Card;
using InscryptionAPI.Helpers;
using System.Collections.Generic;
using UnityEngine;

namespace GALROVIA.Molting
{
    //蜕壳
    //每回合结束时，额外受到 1 点伤害。下回合结束时，停止额外受到 1 点伤害并获得坚韧。

    public static class MoltingAPI
    {
        public static AbilityManager.FullAbility ability;

        public static void Init()
        {
            AbilityInfo info = ScriptableObject.CreateInstance<AbilityInfo>();
            info.name = "Molting";
            info.rulebookName = "Molting";
            info.metaCategories = new List<AbilityMetaCategory>
            {
                AbilityMetaCategory.Part1Modular,
                AbilityMetaCategory.GrimoraRulebook
            };
            info.powerLevel = 3;
            info.opponentUsable = false;
            info.canStack = false;

            Texture tex = TextureHelper.GetImageAsTexture("GalroVia_Molting.png");
            // rulebookDescription is not public, so it is written through reflection; if the
            // lookup returns null, the ability is registered without a description.
            var rulebookDescField = typeof(AbilityInfo).GetField("rulebookDescription",
                System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
            if (rulebookDescField != null)
                rulebookDescField.SetValue(info, "At the end of the turn, [creature] takes 1 additional damage. At the end of the next turn, remove this effect and gain Armored. This repeats.");

            ability = AbilityManager.Add("GALROVIA", info, typeof(MoltingBehaviour), tex);
            // The Contains check keeps the id from being added twice when Init runs again on the
            // same save.
            if (!ProgressionData.Data.learnedAbilities.Contains(ability.Id))
            {
                ProgressionData.Data.learnedAbilities.Add(ability.Id);
            }
        }
    }
}
