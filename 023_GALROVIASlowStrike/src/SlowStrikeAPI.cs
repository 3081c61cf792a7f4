/*
 * Registers the player-only "Slow Strike" sigil with the card API. It builds an AbilityInfo for
 * the Part 1 rulebook, loads a point-filtered icon, and sets the rulebook text. It then registers
 * the ability under the "GALROVIA" prefix, bound to SlowStrikeBehaviour. The result is kept in a
 * static field that the behaviour reads for its Ability id, so Init must run before any card uses
 * the sigil.
 */
using BepInEx;
using InscryptionAPI.Helpers;
using System.Reflection;
using UnityEngine;
using BepInEx.Logging;
using HarmonyLib;
using InscryptionAPI.Guid;
using InscryptionAPI.Ascension;
using System.Collections.Generic;
using InscryptionAPI.Triggers;
using InscryptionAPI.Sound;
using InscryptionAPI.Card;
using InscryptionAPI.Slots;
using InscryptionAPI.Encounters;
using DiskCardGame;

namespace GALROVIA.SlowStrike
{
    public static class SlowStrikeAPI
    {
        public static InscryptionAPI.Card.AbilityManager.FullAbility ability;

        public static void Init()
        {
            AbilityInfo info = ScriptableObject.CreateInstance<AbilityInfo>();
            info.name = "Slow Strike";
            info.rulebookName = "Slow Strike";
            info.metaCategories = new List<AbilityMetaCategory> { AbilityMetaCategory.Part1Rulebook };
            info.powerLevel = 4;
            info.opponentUsable = false;

            Texture tex = InscryptionAPI.Helpers.TextureHelper.GetImageAsTexture("GalroVia_Slow_Strike.png", FilterMode.Point);

            // The description field is non-public, so it is written through reflection. If the
            // lookup finds nothing, the ability still registers, just without rulebook text.
            var descField = typeof(AbilityInfo).GetField("rulebookDescription", BindingFlags.NonPublic | BindingFlags.Instance);
            if (descField != null)
            {
                descField.SetValue(info, "When [creature] deals damage, the struck creature gains 2 Slow.");
            }

            ability = AbilityManager.Add("GALROVIA", info, typeof(SlowStrikeBehaviour), tex);
        }
    }
}
