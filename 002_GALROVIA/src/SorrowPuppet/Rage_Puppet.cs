/*
 * Implements the Rage Puppet ability. When its card resolves on the board, the player picks
 * another occupied slot on their side, and that card is transformed into a puppet card and bound
 * to this one. The puppet's name comes from the "Puppeteer" extended property, or GALROVIA_PUPPET
 * if that is unset. The target's copyable mods carry over with their stat adjustments zeroed, then
 * a temporary mod restores the attack and health the target had before, and PuppetHelper.Bind
 * links the two cards. Ability reads RagePuppetAPI.ability, set when that API registers.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Pixelplacement;
using DiskCardGame;
using InscryptionAPI.Card;
using InscryptionAPI.Helpers;
using UnityEngine;
using Object = UnityEngine.Object;

using GALROVIA.Puppet;

namespace GALROVIA.SorrowPuppet
{
    public class RagePuppetBehaviour : ExtendedAbilityBehaviour
    {
        private const string EXTENDED_PROPERTY = "Puppeteer";
        private const string DEFAULT_CARD = "GALROVIA_PUPPET";
        /// <summary>
        /// Per-instance flag. Once it is set, RespondsToResolveOnBoard returns false, so the choice
        /// runs at most once for this behaviour even if the card resolves again or the coroutine
        /// exits early.
        /// </summary>
        private bool triggered = false;
        
        public override Ability Ability => GALROVIA.RagePuppet.RagePuppetAPI.ability.Id;

        public override bool RespondsToResolveOnBoard()
        {
            return !triggered;
        }

        public override IEnumerator OnResolveOnBoard()
        {
            // Mark as triggered to prevent multiple activations
            triggered = true;
            
            // Trigger the ability artwork
            yield return PreSuccessfulTriggerSequence();
            
            // Early null checks before accessing Singleton instances
            if (Card == null || !Card.OnBoard)
            {
                yield break;
            }
            
            // Build list of all targets
            var allTargets = new List<CardSlot>();
            var validTargets = new List<CardSlot>();
            
            var board = Singleton<BoardManager>.Instance;
            if (board == null)
            {
                yield break;
            }
            
            // Every player slot goes into allTargets so the cursor can move across the whole row.
            // Only slots holding a card other than this one go into validTargets.
            foreach (var slot in board.PlayerSlotsCopy)
            {
                allTargets.Add(slot);
                if (slot.Card == null)
                {
                    continue; // Empty slots are not valid targets, but still shown
                }
                
                if (slot.Card == Card)
                {
                    continue; // Exclude self
                }
                
                // Add all other cards for rage puppet
                validTargets.Add(slot);
            }
            
            // With nothing valid to pick, a line of dialogue is shown and the ability ends without
            // any transform.
            if (validTargets.Count == 0)
            {
                string dialogue = "It is like a lone commander...";
                var textDisplayer = Singleton<TextDisplayer>.Instance;
                if (textDisplayer != null)
                {
                    yield return textDisplayer.ShowUntilInput(
                        dialogue,
                        -2.5f, 0.5f,
                        Emotion.Neutral,
                        TextDisplayer.LetterAnimation.None,
                        DialogueEvent.Speaker.Single
                    );
                }
                yield break;
            }
            
            // Let player select a card using ChooseTarget
            CardSlot selectedSlot = null;
            GameObject currentTargetIcon = null;
            // The icon shown over the hovered slot. If the prefab fails to load, the hover
            // callback returns early and nothing is drawn.
            GameObject targetIconPrefab = ResourceBank.Get<GameObject>("Prefabs/Cards/SpecificCardModels/CannonTargetIcon");
            
            // Puts the camera in slot-choosing mode and locks it for the choice. Both settings are
            // restored once ChooseTarget returns.
            Singleton<ViewManager>.Instance.Controller.SwitchToControlMode(board.ChoosingSlotViewMode, false);
            Singleton<ViewManager>.Instance.Controller.LockState = ViewLockState.Locked;
            
            // The callbacks run in this order. A valid pick stores the slot and clears the icon,
            // and an invalid pick does nothing. Hovering replaces the icon with a new one parented
            // to that slot, 0.25 above it. The cancel condition always returns false.
            yield return board.ChooseTarget(
                allTargets,
                validTargets, 
                (CardSlot slot) => {
                    selectedSlot = slot;
                    if (currentTargetIcon != null)
                    {
                        Object.Destroy(currentTargetIcon);
                        currentTargetIcon = null;
                    }
                },
                (CardSlot slot) => { }, 
                (CardSlot slot) => {
                    if (slot == null) return;
                    if (targetIconPrefab == null) return;
                    if (currentTargetIcon != null)
                    {
                        Object.Destroy(currentTargetIcon);
                    }
                    currentTargetIcon = Object.Instantiate(targetIconPrefab, slot.transform);
                    currentTargetIcon.transform.localPosition = new Vector3(0f, 0.25f, 0f);
                    currentTargetIcon.transform.localRotation = Quaternion.identity;
                }, 
                () => false, 
                CursorType.Target
            );
            
            // Clean up icon after selection finished
            if (currentTargetIcon != null)
            {
                Object.Destroy(currentTargetIcon);
            }
            
            Singleton<ViewManager>.Instance.Controller.SwitchToControlMode(board.DefaultViewMode, false);
            Singleton<ViewManager>.Instance.Controller.LockState = ViewLockState.Unlocked;
            
            // Check if player cancelled or selected invalid target
            if (selectedSlot == null || selectedSlot.Card == null)
            {
                yield break;
            }
            
            // Attack and Health are read next, before the transform, so they include any mods the
            // target already carries.
            var target = selectedSlot.Card;

            // Get stats before transformation
            int savedAttack = target.Attack;
            int savedHealth = target.Health;
            
            // Load and clone the puppet card info
            string cardName = Card.Info.GetExtendedProperty(EXTENDED_PROPERTY);
            if (string.IsNullOrEmpty(cardName))
            {
                cardName = DEFAULT_CARD;
            }
            var puppetInfo = CardLoader.GetCardByName(cardName);
            if (puppetInfo == null) yield break;
            
            puppetInfo = puppetInfo.Clone() as CardInfo;
            if (puppetInfo == null) yield break;

            // The puppet's own mods are kept, and the copied mods are appended after them.
            if (puppetInfo.Mods == null)
            {
                puppetInfo.Mods = new List<CardModificationInfo>();
            }

            // Copy all mods from target, but reset their stat adjustments
            if (target.Info.Mods != null)
            {
                foreach (var mod in target.Info.Mods)
                {
                    if (mod == null) continue;
                    // Mods marked nonCopyable stay on the target. Each other mod is cloned, so the
                    // puppet gets its own instance rather than sharing the target's.
                    if (mod.nonCopyable) continue;
                    
                    var cloneMod = mod.Clone() as CardModificationInfo;
                    if (cloneMod == null) continue;
                    
                    // Reset adjustments to 0
                    cloneMod.attackAdjustment = 0;
                    cloneMod.healthAdjustment = 0;
                    puppetInfo.Mods.Add(cloneMod);
                }
            }

            // Transform the target into a puppet
            yield return target.TransformIntoCard(puppetInfo, null, null);
            
            // Fix portrait
            target.SwitchToPortrait(target.Info.portraitTex);
            // Redraws the card with the new info's portrait and values after the transform.
            target.RenderCard();

            // Calculate difference in power
            int attackFix = savedAttack - target.Attack;
            int healthFix = savedHealth - target.Health;

            // Apply temporary fix modification if there's a difference
            if (attackFix != 0 || healthFix != 0)
            {
                // Example: a 3/2 target that becomes a 1/1 puppet gives fixes of +2 and +1, so
                // this mod brings it back to 3/2. A target weaker than the puppet gets negative
                // fixes.
                var fixMod = new CardModificationInfo();
                fixMod.attackAdjustment = attackFix;
                fixMod.healthAdjustment = healthFix;
                // Added as a temporary mod on the PlayableCard, so the fix is not written into
                // puppetInfo.Mods.
                target.AddTemporaryMod(fixMod);
            }

            yield return new WaitForSeconds(0.2f);

            // Bind the puppet to this card
            PuppetHelper.Bind(Card, target);
            
            yield return LearnAbility(0.5f);
        }
    }
}
