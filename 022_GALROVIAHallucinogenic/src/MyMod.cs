/*
 * Creates the Hallucinogenic ability and registers it with the card API's AbilityManager. Init
 * fills in a new AbilityInfo, loads the icon texture and sets the non-public rulebook description
 * by reflection. It then stores the registration result in a static field. Both the behaviour's
 * Ability getter and the GetOpposingSlots postfix read that field, so Init must run before either
 * uses it.
 */
using System;
using System.Collections.Generic;
using BepInEx;
using BepInEx.Configuration;
using DiskCardGame;
using HarmonyLib;
using InscryptionAPI.Card;
using InscryptionAPI.Helpers;
using InscryptionAPI.Saves;
using UnityEngine;
using Object = UnityEngine.Object;

namespace GALROVIA.Hallucinogenic
{
    public static class HallucinogenicAPI
    {
        /// <summary>
        /// This field stays null until Init finishes, so the postfix returns early and the Ability
        /// getter would throw if used before then.
        /// </summary>
        public static AbilityManager.FullAbility ability;

        public static void Init()
        {
            AbilityInfo info = ScriptableObject.CreateInstance<AbilityInfo>();
            info.name = "Hallucinogenic";
            info.rulebookName = "Hallucinogenic";

            info.metaCategories = new List<AbilityMetaCategory>
            {
                AbilityMetaCategory.Part1Rulebook
            };

            info.powerLevel = 5;
            info.opponentUsable = false;

            Texture icon = TextureHelper.GetImageAsTexture(
                "GalroVia_Hallucinogenic.png",
                FilterMode.Point
            );

            // If reflection doesn't find this field, the description is left unset and no error is
            // raised.
            var descField = typeof(AbilityInfo).GetField(
                "rulebookDescription",
                System.Reflection.BindingFlags.Instance |
                System.Reflection.BindingFlags.NonPublic
            );

            if (descField != null)
            {
                descField.SetValue(info,
                    "When [creature] is about to be attacked, the attacker's target is randomized.");
            }

            // register: (prefix, AbilityInfo, AbilityBehaviour type, Texture icon)
            ability = AbilityManager.Add(
                "GALROVIA",
                info,
                typeof(HallucinogenicBehaviour),
                icon
            );
        }
    }

    // behaviour just exposes which ability this is
    public class HallucinogenicBehaviour : AbilityBehaviour
    {
        public override Ability Ability => HallucinogenicAPI.ability.Id;
    }
}
