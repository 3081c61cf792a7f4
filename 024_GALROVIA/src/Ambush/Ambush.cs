/*
 * Registers an Ambush ability and implements its behaviour. A card with it that faces an empty
 * opposing slot has its normal slot attack cancelled by a Harmony prefix. When another card
 * resolves or is assigned to the slot opposite it, the card attacks that card through
 * CustomAttackResolver. AmbushBehaviour keeps per-instance state (last target, its turn, a pending
 * flag) so one arrival yields one ambush. AmbushPatch holds a static set of cards currently making
 * an ambush attack so the prefix lets those attacks through. Init must run before either class
 * reads AmbushAPI.ability, since both dereference it.
 */
using System.Collections;
using System.Collections.Generic;
using HarmonyLib;
using GALROVIA.Combat;
using UnityEngine;

namespace GALROVIA.Ambush
{
    public static class AmbushAPI
    {
        /// <summary>
        /// Assigned by Init; the behaviour's Ability and the prefix both read its Id, so it is null
        /// until Init has run.
        /// </summary>
        public static InscryptionAPI.Card.AbilityManager.FullAbility ability;

        public static void Init()
        {
            var info = ScriptableObject.CreateInstance<DiskCardGame.AbilityInfo>();
            info.name = "Ambush";
            info.rulebookName = "Ambush";
            info.metaCategories = new List<DiskCardGame.AbilityMetaCategory>
            {
                DiskCardGame.AbilityMetaCategory.Part1Rulebook,
                DiskCardGame.AbilityMetaCategory.Part1Modular
            };
            info.powerLevel = 2;
            info.opponentUsable = true;
            info.canStack = false;

            var tex = InscryptionAPI.Helpers.TextureHelper.GetImageAsTexture("GalroVia_Ambush.png", FilterMode.Point);
            var pixelTex = InscryptionAPI.Helpers.TextureHelper.GetImageAsTexture("GalroVia_Ambush_px.png", FilterMode.Point);
            if (pixelTex != null)
            {
                info.pixelIcon = Sprite.Create(pixelTex, new Rect(0f, 0f, pixelTex.width, pixelTex.height), new Vector2(0.5f, 0.5f));
            }

            // The description is written through reflection on a non-public field; if the lookup
            // returns null the rulebook text is simply left unset.
            var field = typeof(DiskCardGame.AbilityInfo).GetField("rulebookDescription", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
            if (field != null)
            {
                field.SetValue(info, "When [creature] has no opposing creature, it will not attack. When another creature enters its opposing space, it attacks that creature twice.");
            }

            ability = InscryptionAPI.Card.AbilityManager.Add("GALROVIA", info, typeof(AmbushBehaviour), tex);

            // Marks the ability as learned in progression data, checking first so a repeated Init
            // does not add a duplicate id.
            if (!DiskCardGame.ProgressionData.Data.learnedAbilities.Contains(ability.Id))
            {
                DiskCardGame.ProgressionData.Data.learnedAbilities.Add(ability.Id);
            }
        }
    }

    public class AmbushBehaviour : DiskCardGame.AbilityBehaviour
    {
        /// <summary>
        /// -1 before the first ambush; together with lastShotCard it blocks a second ambush on the
        /// same card in the same turn.
        /// </summary>
        private int lastShotTurn = -1;
        private DiskCardGame.PlayableCard lastShotCard;
        /// <summary>
        /// True from registration until the delayed attack finishes or bails out, so only one
        /// ambush per instance runs at a time.
        /// </summary>
        private bool attackPending = false;

        public override DiskCardGame.Ability Ability => AmbushAPI.ability.Id;

        public override int Priority => -1;

        /// <summary>
        /// Rejects when this card is off the board, when CustomAttackResolver reports an additional
        /// attack in progress, when otherCard is not the occupant of the opposing slot, when it was
        /// already ambushed this turn, or while an ambush is pending. Example: a card played
        /// opposite on turn 3 fires both resolve and assigned-to-slot; the first registers it with
        /// turn 3, the second sees the same card and turn and returns false.
        /// </summary>
        private bool RespondsToTrigger(DiskCardGame.PlayableCard otherCard)
        {
            if (base.Card == null || base.Card.Dead || !base.Card.OnBoard || base.Card.Slot == null)
                return false;

            if (CustomAttackResolver.IsAdditionalAttack)
                return false;

            if (otherCard == null || otherCard.Dead || !otherCard.OnBoard || otherCard.Slot == null)
                return false;

            var opposing = base.Card.Slot.opposingSlot;
            if (opposing == null || opposing.Card != otherCard)
                return false;

            int turn = DiskCardGame.TurnManager.Instance.TurnNumber;
            if (lastShotCard == otherCard && lastShotTurn == turn)
                return false;

            if (attackPending)
                return false;

            return true;
        }

        public override bool RespondsToOtherCardResolve(DiskCardGame.PlayableCard otherCard)
        {
            return RespondsToTrigger(otherCard);
        }

        public override bool RespondsToOtherCardAssignedToSlot(DiskCardGame.PlayableCard otherCard)
        {
            return RespondsToTrigger(otherCard);
        }

        public override IEnumerator OnOtherCardResolve(DiskCardGame.PlayableCard otherCard)
        {
            // Rechecks because the other event handler may already have registered this card.
            if (!TryRegisterAmbush(otherCard))
                yield break;

            yield return DelayedAmbush(otherCard);
        }

        public override IEnumerator OnOtherCardAssignedToSlot(DiskCardGame.PlayableCard otherCard)
        {
            if (!TryRegisterAmbush(otherCard))
                yield break;

            yield return DelayedAmbush(otherCard);
        }

        /// <summary>
        /// State is recorded before any yield, so an event arriving during the delay is rejected by
        /// attackPending.
        /// </summary>
        private bool TryRegisterAmbush(DiskCardGame.PlayableCard otherCard)
        {
            if (!RespondsToTrigger(otherCard))
                return false;

            lastShotCard = otherCard;
            lastShotTurn = DiskCardGame.TurnManager.Instance.TurnNumber;
            attackPending = true;
            return true;
        }

        private IEnumerator DelayedAmbush(DiskCardGame.PlayableCard otherCard)
        {
            // Waits one frame; every condition is then re-validated because the board may change
            // meanwhile, and each exit clears attackPending.
            yield return null;

            if (base.Card == null || base.Card.Dead || !base.Card.OnBoard || base.Card.Slot == null)
            {
                attackPending = false;
                yield break;
            }

            if (otherCard == null || otherCard.Dead || !otherCard.OnBoard || otherCard.Slot == null)
            {
                attackPending = false;
                yield break;
            }

            var targetSlot = base.Card.Slot.opposingSlot;
            if (targetSlot == null || targetSlot.Card != otherCard)
            {
                attackPending = false;
                yield break;
            }

            yield return base.PreSuccessfulTriggerSequence();

            // Only this card is rechecked here; targetSlot was captured before the trigger
            // sequence.
            if (base.Card == null || base.Card.Dead || !base.Card.OnBoard || base.Card.Slot == null)
            {
                attackPending = false;
                yield break;
            }

            // Adding the card to the set makes the prefix pass these attacks; the finally removes
            // it and clears the flag when the sequence completes or the iterator is disposed.
            AmbushPatch.BeginAmbushAttack(base.Card);
            try
            {
                yield return CustomAttackResolver.RequestAttacks(base.Card.Slot, targetSlot, 2, false);
            }
            finally
            {
                AmbushPatch.EndAmbushAttack(base.Card);
                attackPending = false;
            }
        }
    }

    [HarmonyPatch(typeof(DiskCardGame.CombatPhaseManager), "SlotAttackSlot")]
    [HarmonyPriority(Priority.Last)]
    public static class AmbushPatch
    {
        /// <summary>
        /// Static and shared by every ambush card, keyed by the attacking card.
        /// </summary>
        private static readonly HashSet<DiskCardGame.PlayableCard> ActiveAmbushAttackers = new HashSet<DiskCardGame.PlayableCard>();

        public static void BeginAmbushAttack(DiskCardGame.PlayableCard card)
        {
            if (card != null)
                ActiveAmbushAttackers.Add(card);
        }

        public static void EndAmbushAttack(DiskCardGame.PlayableCard card)
        {
            if (card != null)
                ActiveAmbushAttackers.Remove(card);
        }

        private static bool IsAmbushAttack(DiskCardGame.PlayableCard card)
        {
            return card != null && ActiveAmbushAttackers.Contains(card);
        }

        /// <summary>
        /// Returning true runs the original SlotAttackSlot; returning false with __result replaced
        /// cancels it. Normal flow continues for cards without Ambush, for attacks inside an
        /// ambush, and when the opposing slot holds a card. Example: an Ambush card facing an empty
        /// slot plays the negation effect and skips its attack.
        /// </summary>
        [HarmonyPrefix]
        public static bool SlotAttackSlot(DiskCardGame.CardSlot attackingSlot, DiskCardGame.CardSlot opposingSlot, ref System.Collections.IEnumerator __result, float waitAfter = 0f)
        {
            if (attackingSlot == null || attackingSlot.Card == null) return true;
            
            var attacker = attackingSlot.Card;
            // 如果攻击者没有群反机制，继续正常逻辑
            if (!attacker.HasAbility(AmbushAPI.ability.Id)) return true;
            
            // 跳过群反机制自身触发的追加攻击步骤，避免递归
            if (IsAmbushAttack(attacker)) return true;
            if (attacker.Slot == null) return true;

            var opposing = attacker.Slot.opposingSlot;
            if (opposing != null && opposing.Card != null) return true;

            attacker.Anim.StrongNegationEffect();
            // An empty enumerator, so whatever iterates the result finishes at once.
            __result = new object[0].GetEnumerator();
            return false;
        }
    }
}
