/*
 * Lets the player turn one of their own board cards into a puppet when the sigil holder resolves
 * on the board. OnResolveOnBoard gathers the player's slots and has the player pick an occupied
 * slot other than the holder's, using the board's target chooser with a hovering target icon. It
 * then transforms the chosen card while keeping its attack and health, and links the holder to it
 * through PuppetHelper.Bind. If no other player card is on the board, only a line of dialogue is
 * shown.
 */
using System.Collections;
using System.Collections.Generic;
using DiskCardGame;
using InscryptionAPI.Card;
using GALROVIA.Puppet;
using UnityEngine;

namespace GALROVIA.SorrowPuppet
{
    public class RagePuppetBehaviour : ExtendedAbilityBehaviour
    {
        private const string EXTENDED_PROPERTY = "Puppeteer";
        private const string DEFAULT_CARD = "GALROVIA_PUPPET";

        /// <summary>
        /// Set at the start of OnResolveOnBoard and never cleared, so each behaviour instance runs
        /// the effect at most once.
        /// </summary>
        private bool triggered = false;

        public override Ability Ability => RagePuppet.RagePuppetAPI.ability.Id;

        public override bool RespondsToResolveOnBoard()
        {
            return !triggered;
        }

        public override IEnumerator OnResolveOnBoard()
        {
            triggered = true;

            yield return PreSuccessfulTriggerSequence();

            if (Card == null)
                yield break;

            if (!Card.OnBoard)
                yield break;

            List<CardSlot> allTargets = new List<CardSlot>();
            List<CardSlot> validTargets = new List<CardSlot>();

            BoardManager board = Singleton<BoardManager>.Instance;
            if (board == null)
                yield break;

            // allTargets holds every player slot so the chooser can show them all, while
            // validTargets keeps only occupied slots that do not hold the holder itself.
            foreach (CardSlot slot in board.PlayerSlotsCopy)
            {
                allTargets.Add(slot);

                if (slot.Card == null)
                    continue;

                if (slot.Card == Card)
                    continue;

                validTargets.Add(slot);
            }

            if (validTargets.Count == 0)
            {
                string dialogue = "It is like a lone commander...";
                try
                {
                    var textDisplayer = Singleton<TextDisplayer>.Instance;
                    if (textDisplayer != null)
                    {
                        yield return textDisplayer.ShowUntilInput(dialogue);
                    }
                }
                finally
                {
                }
            }
            else
            {
                CardSlot selectedSlot = null;
                GameObject currentTargetIcon = null;
                GameObject targetIconPrefab = ResourceBank.Get<GameObject>("Prefabs/Cards/SpecificCardModels/CannonTargetIcon");

                // The view enters slot-choosing mode and stays locked for the whole choice.
                // Afterwards it returns to the default mode and is unlocked.
                Singleton<ViewManager>.Instance.Controller.SwitchToControlMode(
                    board.ChoosingSlotViewMode,
                    immediate: false
                );
                Singleton<ViewManager>.Instance.Controller.LockState = ViewLockState.Locked;

                yield return board.ChooseTarget(
                    allTargets,
                    validTargets,
                    delegate(CardSlot slot)
                    {
                        selectedSlot = slot;

                        if (currentTargetIcon != null)
                        {
                            Object.Destroy(currentTargetIcon);
                            currentTargetIcon = null;
                        }
                    },
                    delegate(CardSlot slot)
                    {
                    },
                    delegate(CardSlot slot)
                    {
                        // Keeps a single target icon on the hovered slot: the old icon is
                        // destroyed first, and the new one sits 0.25 units above the slot.
                        if (slot == null)
                            return;

                        if (targetIconPrefab == null)
                            return;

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

                // Any icon left over from hovering is removed once the choice ends.
                if (currentTargetIcon != null)
                {
                    Object.Destroy(currentTargetIcon);
                }

                Singleton<ViewManager>.Instance.Controller.SwitchToControlMode(
                    board.DefaultViewMode,
                    immediate: false
                );
                Singleton<ViewManager>.Instance.Controller.LockState = ViewLockState.Unlocked;

                // Stops without changes if no slot was chosen or the chosen slot no longer holds a
                // card.
                if (selectedSlot == null || selectedSlot.Card == null)
                {
                    yield break;
                }

                PlayableCard target = selectedSlot.Card;

                // The target's stats are saved before the transform so they can be restored on the
                // new card.
                int savedAttack = target.Attack;
                int savedHealth = target.Health;
                int savedMaxHealth = target.MaxHealth;

                // The puppet card is named by the holder's Puppeteer extended property, or is
                // GALROVIA_PUPPET when that value is missing or empty.
                string cardName = Card.Info.GetExtendedProperty(EXTENDED_PROPERTY);
                if (string.IsNullOrEmpty(cardName))
                {
                    cardName = DEFAULT_CARD;
                }

                CardInfo puppetInfo = CardLoader.GetCardByName(cardName);
                if (puppetInfo == null)
                    yield break;

                puppetInfo = puppetInfo.Clone() as CardInfo;
                if (puppetInfo == null)
                    yield break;

                if (puppetInfo.Mods == null)
                {
                    puppetInfo.Mods = new List<CardModificationInfo>();
                }

                // Non-null, copyable mods of the target are carried over with their attack and
                // health adjustments zeroed. The fix mod below then alone brings the stats back to
                // the saved values.
                if (target.Info.Mods != null)
                {
                    foreach (CardModificationInfo sourceMod in target.Info.Mods)
                    {
                        if (sourceMod == null)
                            continue;

                        if (sourceMod.nonCopyable)
                            continue;

                        CardModificationInfo clone = sourceMod.Clone() as CardModificationInfo;
                        if (clone == null)
                            continue;

                        clone.attackAdjustment = 0;
                        clone.healthAdjustment = 0;

                        puppetInfo.Mods.Add(clone);
                    }
                }

                yield return target.TransformIntoCard(puppetInfo);

                target.SwitchToPortrait(target.Info.portraitTex);
                target.RenderCard();

                // A temporary mod makes up the difference. Example: a target saved at 3 attack and
                // 4 max health that shows 1 and 1 after transforming gets attackFix 2 and
                // maxHealthFix 3.
                int attackFix = savedAttack - target.Attack;
                int maxHealthFix = savedMaxHealth - target.MaxHealth;

                if (attackFix != 0 || maxHealthFix != 0)
                {
                    CardModificationInfo fix = new CardModificationInfo();
                    fix.attackAdjustment = attackFix;
                    fix.healthAdjustment = maxHealthFix;
                    target.AddTemporaryMod(fix);
                }

                // Current health is matched separately from max health: the difference between the
                // saved and the new value is passed to HealDamage.
                int currentHealthFix = savedHealth - target.Health;
                if (currentHealthFix != 0)
                {
                    target.HealDamage(currentHealthFix);
                }

                yield return new WaitForSeconds(0.2f);

                // Bind runs only after the transform and the stat restoration, linking the holder
                // with the changed card.
                PuppetHelper.Bind(Card, target);

                yield return LearnAbility(0.5f);
            }
        }
    }
}
