/*
 * Builds the Bloomguard sigil's ability info (player-only, non-stacking, power level 5), loads its
 * icon, and registers it under the "GALROVIA" prefix with BloomguardBehaviour as its runtime type.
 * The registration is kept in a static field so its id can be read once Init has run.
 */
using System.Collections.Generic;
using DiskCardGame;
using InscryptionAPI.Card;
using InscryptionAPI.Helpers;
using UnityEngine;
using System.Reflection;

namespace GALROVIA.Bloomguard
{
    public static class BloomguardAPI
    {
        public static AbilityManager.FullAbility ability;

        public static void Init()
        {
            var bloomguardInfo = ScriptableObject.CreateInstance<AbilityInfo>();
            bloomguardInfo.name = "Bloomguard";
            bloomguardInfo.rulebookName = "Bloomguard";
            bloomguardInfo.metaCategories = new List<AbilityMetaCategory> { AbilityMetaCategory.Part1Rulebook };
            bloomguardInfo.powerLevel = 5;
            bloomguardInfo.opponentUsable = false;
            bloomguardInfo.canStack = false;

            var tex = TextureHelper.GetImageAsTexture("GalroVia_Bloomguard.png", FilterMode.Point);
            // The description goes into a non-public field through reflection; if the field is not
            // found, registration goes ahead without it.
            var field = typeof(AbilityInfo).GetField("rulebookDescription",
                BindingFlags.Instance | BindingFlags.NonPublic);
            if (field != null)
            {
                field.SetValue(bloomguardInfo, "At the end of the turn, [creature] restores 1 Health to adjacent allies, and adjacent allies take 1 less damage.");
            }

            ability = AbilityManager.Add("GALROVIA", bloomguardInfo, typeof(BloomguardBehaviour), tex);
        }
    }
}
