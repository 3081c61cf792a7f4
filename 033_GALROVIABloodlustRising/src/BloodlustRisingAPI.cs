/*
 * Creates and registers the Bloodlust Rising sigil: it builds the ability info, sets its rulebook
 * text, loads its icon and keeps the registered ability. Init must run before any card uses the
 * sigil, because the behaviour's Ability property reads the stored field.
 */
using BepInEx;
using DiskCardGame;
using InscryptionAPI.Card;
using InscryptionAPI.Helpers;
using GALROVIA.SmallSigils;
using UnityEngine;

namespace GALROVIA.BloodlustRising
{
    public static class BloodlustRisingAPI
    {
        public static AbilityManager.FullAbility ability;

        public static void Init()
        {
            AbilityInfo info = ScriptableObject.CreateInstance<AbilityInfo>();
            info.name = "Bloodlust Rising";
            info.rulebookName = "Bloodlust Rising";
            info.metaCategories = new() { AbilityMetaCategory.Part1Rulebook, AbilityMetaCategory.Part1Modular };
            info.powerLevel = 3;
            info.opponentUsable = true;
            info.canStack = false;
            Texture tex = TextureHelper.GetImageAsTexture("TalraRa_Rising.png");
            // The description is written by reflection into a non-public field; if that field is
            // not found, the ?. skips the write without an error.
            typeof(AbilityInfo).GetField("rulebookDescription", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)?.SetValue(info, "When [creature] kills a creature, it gains 2 Gluttony.");
            // The registered result is kept so the behaviour can report its Id.
            ability = AbilityManager.Add("GALROVIA", info, typeof(BloodlustRisingBehaviour), tex);
        }
    }
}
