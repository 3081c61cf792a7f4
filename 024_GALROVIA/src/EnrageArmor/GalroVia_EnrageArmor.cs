/*
 * Registers an ability whose behaviour class only reports its id. The effect is in a Harmony
 * postfix on ShieldManager.BreakShield. After each BreakShield call whose target is living, has
 * card info and holds this ability, the target gets a temporary +2 attack mod, a negation
 * animation if it has an animator, and a re-render. The patch reads the Ability value stored by
 * EnrageArmorAPI.Init, so Init must run before any shield can break.
 */
using DiskCardGame;
using InscryptionAPI.Card;
using InscryptionAPI.Helpers;
using System;
using System.Collections.Generic;
using HarmonyLib;
using UnityEngine;
using Object = UnityEngine.Object;

namespace GALROVIA.EnrageArmor
{
    public static class EnrageArmorAPI
    {
        public static AbilityManager.FullAbility ability;
        public static Ability EnrageArmorAbility;

        public static void Init()
        {
            AbilityInfo newInfo = ScriptableObject.CreateInstance<AbilityInfo>();
            newInfo.name = "Enrage Armor";
            newInfo.rulebookName = "Enrage Armor";
            newInfo.metaCategories = new List<AbilityMetaCategory> { AbilityMetaCategory.Part1Rulebook, AbilityMetaCategory.Part1Modular };
            newInfo.powerLevel = 3;
            newInfo.opponentUsable = false;
            newInfo.canStack = false;
            
            Texture tex = TextureHelper.GetImageAsTexture("GalroVia_EnrageArmor.png", FilterMode.Point);
            
            System.Reflection.FieldInfo descField = typeof(AbilityInfo).GetField("rulebookDescription", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
            if (descField != null)
            {
                descField.SetValue(newInfo, "Whenever [creature] loses 1 stack of DeathShield, it gains 2 Power.");
            }
            
            // The returned FullAbility is kept for reference. The behaviour and the patch both use
            // EnrageArmorAbility instead.
            ability = AbilityManager.Add("GALROVIA", newInfo, typeof(EnrageArmorBehaviour), tex);
            EnrageArmorAbility = newInfo.ability;
        }
    }
    public class EnrageArmorBehaviour : AbilityBehaviour
    {
        public override Ability Ability
        {
            get { return EnrageArmorAPI.EnrageArmorAbility; }
        }

    }

    /// <summary>
    /// The postfix runs after the original BreakShield. Harmony binds its parameters by name, so
    /// they must keep the same names as the patched method's parameters.
    /// </summary>
    [HarmonyPatch(typeof(ShieldManager), "BreakShield")]
    public static class EnrageArmorPatch
    {
        [HarmonyPostfix]
        public static void Postfix(PlayableCard target, int damage, PlayableCard attacker)
        {
            // Cards that are gone, have no info or died from the break are skipped, so a dead card
            // never gains attack.
            if (target == null || target.Info == null || target.Dead)
            {
                return;
            }

            if (!target.HasAbility(EnrageArmorAPI.EnrageArmorAbility))
            {
                return;
            }

            // Each BreakShield call adds a separate mod. Two breaks give +4 attack in total.
            CardModificationInfo mod = new CardModificationInfo();
            mod.attackAdjustment = 2;
            target.AddTemporaryMod(mod);

            if (target.Anim != null)
            {
                target.Anim.LightNegationEffect();
            }

            // Re-rendered so the displayed attack includes the new mod.
            target.RenderCard();
        }
    }
}
