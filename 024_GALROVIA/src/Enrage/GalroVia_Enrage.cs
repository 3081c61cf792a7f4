/*
 * Registers a non-stackable ability, not usable by the opponent, that raises the attack of
 * whatever card its holder damages. EnrageAPI.Init must run before any EnrageBehaviour is asked
 * for its Ability, because the getter reads the FullAbility stored by Init. When the card deals
 * positive damage to a non-null target, OnDealDamage plays the trigger sequence and then gives the
 * target a temporary +1 attack modification.
 */
using DiskCardGame;
using InscryptionAPI.Card;
using InscryptionAPI.Helpers;
using GALROVIA.FoulSten;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace GALROVIA.Enrage
{
    public static class EnrageAPI
    {
        /// <summary>
        /// Set by Init from AbilityManager.Add; EnrageBehaviour.Ability reads its Id, so it is null
        /// until Init has run.
        /// </summary>
        public static AbilityManager.FullAbility ability;
        public static Ability EnrageAbility;

        public static void Init()
        {
            AbilityInfo newInfo = ScriptableObject.CreateInstance<AbilityInfo>();
            newInfo.name = "Enrage";
            newInfo.rulebookName = "Enrage";
            newInfo.metaCategories = new List<AbilityMetaCategory> { AbilityMetaCategory.Part1Rulebook };
            newInfo.powerLevel = -2;
            newInfo.opponentUsable = false;
            newInfo.canStack = false;
            
            Texture tex = TextureHelper.GetImageAsTexture("GalroVia_Enrage.png", FilterMode.Point);
            Texture2D pixelTexture = TextureHelper.GetImageAsTexture("GalroVia_Enrage_px.png", FilterMode.Point);
            if (pixelTexture != null)
            {
                newInfo.pixelIcon = Sprite.Create(pixelTexture, new Rect(0, 0, pixelTexture.width, pixelTexture.height), new Vector2(0.5f, 0.5f));
            }

            // The rulebook text goes into a non-public instance field through reflection. If that
            // field is not found, the description is left unset and registration still goes ahead.
            System.Reflection.FieldInfo descField = typeof(AbilityInfo).GetField("rulebookDescription", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
            if (descField != null)
            {
                descField.SetValue(newInfo, "When [creature] deals damage, the target gains 1 Power.");
            }
            
            ability = AbilityManager.Add("GALROVIA", newInfo, typeof(EnrageBehaviour), tex);
            // Read after Add, so it holds the ability value that registration left on the info
            // object.
            EnrageAbility = newInfo.ability;
        }
    }
    public class EnrageBehaviour : AbilityBehaviour
    {
        public override Ability Ability
        {
            get { return EnrageAPI.ability.Id; }
        }

        /// <summary>
        /// Only a hit with a positive amount on an existing target triggers. Zero or negative
        /// damage, or a null target, does nothing.
        /// </summary>
        public override bool RespondsToDealDamage(int amount, PlayableCard target)
        {
            if (this.Card == null)
            {
                return false;
            }

            if (amount <= 0)
            {
                return false;
            }

            if (target == null)
            {
                return false;
            }

            return true;
        }

        public override IEnumerator OnDealDamage(int amount, PlayableCard target)
        {
            yield return base.PreSuccessfulTriggerSequence();

            // Re-checked after the trigger sequence, since the card or target can be gone by the
            // time the yield returns.
            if (this.Card == null || target == null)
            {
                yield break;
            }

            // Each qualifying hit adds its own mod, so a target hit twice ends up with +2 attack.
            CardModificationInfo mod = new CardModificationInfo();
            mod.attackAdjustment = 1;
            target.AddTemporaryMod(mod);

            yield return new WaitForSeconds(0.15f);
            yield break;
        }
    }
}
