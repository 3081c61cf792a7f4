/*
 * Defines the Redirect Strike ability and reroutes overkill damage from any card that has it. Init
 * builds the AbilityInfo, writes its rulebook text through reflection, and registers it with
 * InscryptionAPI. The result goes into the static ability field, whose Id both the behaviour and
 * the patch read. The Harmony prefix on DealOverkillDamage replaces the game's overkill step with
 * a direct life damage sequence.
 */
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using DiskCardGame;
using InscryptionAPI.Card;
using InscryptionAPI.Helpers;
using UnityEngine;

namespace GALROVIA.RedirectStrike {
    public static class RedirectStrikeAPI {
        /// <summary>
        /// This field stays null until Init runs, and both the behaviour and the patch read its Id.
        /// </summary>
        public static AbilityManager.FullAbility ability;

        public static void Init() {
            AbilityInfo info = ScriptableObject.CreateInstance<AbilityInfo>();
            info.name = "Redirect Strike";
            info.rulebookName = "Redirect Strike";

            info.metaCategories = new List<AbilityMetaCategory> { AbilityMetaCategory.Part1Rulebook, AbilityMetaCategory.Part1Modular };
            info.powerLevel = 4;
            info.opponentUsable = true;
            info.canStack = false;

            Texture icon = TextureHelper.GetImageAsTexture("GalroVia_Redirect_Strike.png", FilterMode.Point);
            
            // The description is set through a non-public field lookup. If the field is not found,
            // registration still goes ahead without rulebook text.
            FieldInfo rulebookDescField = typeof(AbilityInfo).GetField("rulebookDescription", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
            if (rulebookDescField != null) {
                rulebookDescField.SetValue(info, "[creature] excess damage is dealt directly to the player.");
            }

            ability = AbilityManager.Add("GALROVIA", info, typeof(RedirectStrikeBehaviour), icon);
        }
    }

    public class RedirectStrikeBehaviour : AbilityBehaviour {
        /// <summary>
        /// The behaviour carries no trigger logic; the ability only marks the card, and the
        /// overkill patch checks for it.
        /// </summary>
        public override Ability Ability => RedirectStrikeAPI.ability.Id;
    }

    // Patch to intercept overkill damage
    [HarmonyLib.HarmonyPatch(typeof(CombatPhaseManager), "DealOverkillDamage")]
    public static class RedirectStrikePatch {
        /// <summary>
        /// A card with the ability takes over overkill on either side of the board; otherwise
        /// returning true hands control back to the original method.
        /// </summary>
        public static bool Prefix(int damage, CardSlot attackingSlot, CardSlot opposingSlot, ref IEnumerator __result) {
            if (damage <= 0) return true;
            
            if (attackingSlot == null || attackingSlot.Card == null) return true;
            
            PlayableCard attacker = attackingSlot.Card;
            
            // Check if attacker has Redirect Strike
            if (!attacker.HasAbility(RedirectStrikeAPI.ability.Id)) {
                return true; // Continue normal execution
            }

            __result = RedirectOverkillDamage(damage, attackingSlot);
            
            return false; // Skip original method
        }

        private static IEnumerator RedirectOverkillDamage(int damage, CardSlot attackingSlot) {
            // The original has already been skipped here, so without a LifeManager the overkill
            // amount is lost.
            if (LifeManager.Instance == null) yield break;

            // Determine who takes damage
            bool opponentTakesDamage = !attackingSlot.IsPlayerSlot;
            
            // The whole overkill amount goes to the life sequence, and no card in the opposing row
            // is hit.
            yield return LifeManager.Instance.ShowDamageSequence(damage, damage, opponentTakesDamage);
        }
    }
}
