/*
 * Stops the player's start-of-turn draw while any player slot holds a card with this ability.
 * FatalBargainBehaviour only reports the ability id. The work is a Harmony prefix on MoveNext of
 * the nested enumerator type that runs CardDrawPiles.DrawPhaseSequence. On each step the prefix
 * finds the CardDrawPiles instance behind the enumerator, scans the player's board for the ability
 * and checks Exhausted. Only when all three checks pass does it end the enumerator before the
 * original step runs, so no card is drawn. FatalBargainAPI.Init must have run so the ability value
 * is set.
 */
using DiskCardGame;
using HarmonyLib;
using InscryptionAPI.Card;
using InscryptionAPI.Helpers;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

namespace GALROVIA.FatalBargain
{
    public static class FatalBargainAPI
    {
        public static AbilityManager.FullAbility ability;
        public static Ability FatalBargainAbility;

        public static void Init()
        {
            AbilityInfo newInfo = ScriptableObject.CreateInstance<AbilityInfo>();
            newInfo.name = "Fatal Bargain";
            newInfo.rulebookName = "Fatal Bargain";
            newInfo.metaCategories = new List<AbilityMetaCategory> { AbilityMetaCategory.Part1Rulebook };
            newInfo.powerLevel = -5;
            newInfo.opponentUsable = false;
            newInfo.canStack = false;
            
            Texture tex = TextureHelper.GetImageAsTexture("GalroVia_FatalBargain.png", FilterMode.Point);
            
            System.Reflection.FieldInfo descField = typeof(AbilityInfo).GetField("rulebookDescription", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
            if (descField != null)
            {
                descField.SetValue(newInfo, "While [creature] is on the field, the player cannot draw a card at the start of each turn.");
            }
            
            ability = AbilityManager.Add("GALROVIA", newInfo, typeof(FatalBargainBehaviour), tex);
            FatalBargainAbility = newInfo.ability;


        }
    }
    public class FatalBargainBehaviour : AbilityBehaviour
    {
        public override Ability Ability
        {
            get { return FatalBargainAPI.FatalBargainAbility; }
        }
    }

    /// <summary>
    /// No target is given in the attribute, so Harmony finds the method to patch through
    /// TargetMethod below.
    /// </summary>
    [HarmonyPatch]
    public static class FatalBargainPatch
    {
        /// <summary>
        /// Scans a copy of the player's slots and skips empty ones. Opponent cards with the ability
        /// do not count.
        /// </summary>
        private static bool HasFatalBargain()
        {
            if (Singleton<BoardManager>.Instance == null) return false;
            
            List<CardSlot> playerSlots = Singleton<BoardManager>.Instance.PlayerSlotsCopy;
            if (playerSlots == null) return false;

            foreach (CardSlot slot in playerSlots)
            {
                if (slot == null || slot.Card == null) continue;
                
                if (slot.Card.HasAbility(FatalBargainAPI.FatalBargainAbility))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Finds the nested type whose name starts with &lt;DrawPhaseSequence&gt; and returns its
        /// MoveNext. If no such type exists it returns null.
        /// </summary>
        private static MethodBase TargetMethod()
        {
            Type stateMachine = typeof(CardDrawPiles)
                .GetNestedTypes(System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Public)
                .FirstOrDefault(t => t.Name.StartsWith("<DrawPhaseSequence>", StringComparison.Ordinal));

            if (stateMachine == null)
            {
                return null;
            }

            return AccessTools.Method(stateMachine, "MoveNext");
        }

        /// <summary>
        /// Reads the field named &lt;&gt;4__this to get the CardDrawPiles that started the
        /// sequence. A missing field or a value of another type gives null.
        /// </summary>
        private static CardDrawPiles GetOwner(object stateMachine)
        {
            if (stateMachine == null) return null;
            
            FieldInfo ownerField = AccessTools.Field(stateMachine.GetType(), "<>4__this");
            if (ownerField == null) return null;

            return ownerField.GetValue(stateMachine) as CardDrawPiles;
        }

        /// <summary>
        /// Looks up Exhausted first as a property and then as a field. If neither exists, the piles
        /// count as not exhausted, so the draw can still be blocked.
        /// </summary>
        private static bool IsExhausted(CardDrawPiles piles)
        {
            if (piles == null) return false;

            PropertyInfo prop = AccessTools.Property(typeof(CardDrawPiles), "Exhausted");
            if (prop != null)
            {
                return Convert.ToBoolean(prop.GetValue(piles, null));
            }

            
            FieldInfo field = AccessTools.Field(typeof(CardDrawPiles), "Exhausted");
            if (field != null)
            {
                return Convert.ToBoolean(field.GetValue(piles));
            }

            return false;
        }

        /// <summary>
        /// Harmony passes the enumerator object as __instance. __result is the value MoveNext
        /// returns when the original is skipped.
        /// </summary>
        [HarmonyPrefix]
        public static bool Prefix(object __instance, ref bool __result)
        {
            CardDrawPiles owner = GetOwner(__instance);

            
            // Any failed check returns true, which lets the original step run, so the draw phase
            // goes ahead unchanged.
            if (owner == null) return true; 
            if (!HasFatalBargain()) return true; 
            // When the piles are exhausted, the original sequence runs even while the ability is
            // on the board.
            if (IsExhausted(owner)) return true; 

            
            // Returning false from MoveNext ends the enumeration. Returning false from the prefix
            // skips the original step, so the draw phase finishes without drawing.
            __result = false;
            return false;
        }
    }
}
