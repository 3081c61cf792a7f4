/*
 * Registers a custom card ability for an Inscryption mod and defines what it does in play. On
 * plugin startup, Awake calls ProsperityAPI.Init, which builds the AbilityInfo, sets its rulebook
 * text through reflection and registers it with an icon and the behaviour type.
 * ProsperityBehaviour reads its Ability id from the FullAbility that Init stores, so Init must run
 * before any card with the ability acts. When the carrying card kills another card, it gains 1
 * health, and so do the cards in the slots directly left and right of it on its own side.
 */
using System;
using BepInEx;
using BepInEx.Configuration;
using DiskCardGame;
using InscryptionAPI.Card;
using System.Reflection;
using UnityEngine;
using BepInEx.Logging;
using System.Collections.Generic;
using System.Linq;
using InscryptionAPI.Helpers;

namespace GALROVIA.Prosperity
{
    [BepInPlugin("GALROVIA.Prosperity", "GALROVIA Prosperity", "1.0.0")]
    public class Plugin: BaseUnityPlugin
    {
	private void Awake()
	{
		ProsperityAPI.Init();
		base.Logger.LogInfo("GALROVIA Prosperity loaded.");
	}
    }
    public static class ProsperityAPI
    {
        public static AbilityManager.FullAbility ability;
	
	
	public static void Init()
        {
	    AbilityInfo info = ScriptableObject.CreateInstance<AbilityInfo>();
            info.name = "Prosperity";
            info.rulebookName = "Prosperity";
            info.metaCategories = new List<AbilityMetaCategory>{AbilityMetaCategory.Part1Rulebook};
            info.powerLevel = 5;
            info.opponentUsable = false;
            info.canStack = false;
	    Texture tex = TextureHelper.GetImageAsTexture( "GalroVia_Prosperity.png" , FilterMode.Point);

            // The description field is non-public, so it is set by reflection; if the field is not
            // found, the ability is still registered without that text.
            FieldInfo descField = typeof(AbilityInfo).GetField("rulebookDescription", BindingFlags.NonPublic | BindingFlags.Instance);
            if (descField != null)
            {
                descField.SetValue(info, "When [creature] kills another creature, it and adjacent friendly creatures gain 1 Health.");
            }

            ability = AbilityManager.Add("GALROVIA", info, typeof(ProsperityBehaviour), tex);
        }
     }


    public class ProsperityBehaviour : AbilityBehaviour
    {
        public static Ability ability;

        /// <summary>
        /// Depends on Init having stored the registered ability.
        /// </summary>
        public override Ability Ability => ProsperityAPI.ability.Id;

        public override bool RespondsToOtherCardDie(PlayableCard card, CardSlot deathSlot, bool fromCombat, PlayableCard killer)
        {
   	    // Fires only when this card is the killer and is still alive and on the board.
   	    return killer == Card && Card != null && !Card.Dead && Card.OnBoard;
        }

	public override System.Collections.IEnumerator OnOtherCardDie(PlayableCard card, CardSlot deathSlot, bool fromCombat, PlayableCard killer)
        {
            yield return PreSuccessfulTriggerSequence();

            // Checked again because the card may have died or left the board during the
            // pre-trigger sequence.
            if (Card == null || Card.Dead || !Card.OnBoard) yield break;

            yield return GiveHealth(Card);

            CardSlot leftSlot = GetAdjacentSlot(-1);
            if (leftSlot != null && leftSlot.Card != null)
                yield return GiveHealth(leftSlot.Card);

            CardSlot rightSlot = GetAdjacentSlot(1);
            if (rightSlot != null && rightSlot.Card != null)
                yield return GiveHealth(rightSlot.Card);

	    if (Card != null && !Card.Dead)
                yield return LearnAbility(0f);
        }

        private System.Collections.IEnumerator GiveHealth(PlayableCard target)
        {
            if (target == null || target.Dead || !target.OnBoard) yield break;

            // Each kill adds its own +1 mod, so two kills raise health by 2.
            CardModificationInfo mod = new CardModificationInfo();
            mod.healthAdjustment = 1;

            target.AddTemporaryMod(mod);
            target.OnStatsChanged();
            target.RenderCard();
            target.UpdateFaceUpOnBoardEffects();

            // The short pause lets each health change show one after another.
            yield return new WaitForSeconds(0.15f);
        }

        private CardSlot GetAdjacentSlot(int offset)
        {
            if (Card == null || Card.Slot == null) return null;

            CardSlot slot = Card.Slot;
            // With four slots, index 0 plus offset -1 gives -1, and index 3 plus 1 gives 4; both
            // are out of range, so no slot is returned.
            int targetIndex = slot.Index + offset;

            List<CardSlot> slots = Singleton<BoardManager>.Instance.GetSlots(slot.IsPlayerSlot);
            if (targetIndex < 0 || targetIndex >= slots.Count) return null;

            return slots[targetIndex];
        }
    }
}
