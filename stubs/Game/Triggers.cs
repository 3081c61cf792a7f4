// Stand-in for the card game's triggers: receivers answer RespondsToX and run OnX, sent to a card
// through its trigger handler, or to every card on the board through the global trigger handler.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

namespace DiskCardGame
{
    public enum Trigger
    {
        None, ResolveOnBoard, OtherCardResolve, Upkeep, TurnEnd, PreDeathAnimation, Die, OtherCardDie,
        TakeDamage, DealDamage, DealDamageToOtherCard, OtherCardDealtDamage, SlotTargetedForAttack, Sacrifice, PlayFromHand,
        OtherCardAssignedToSlot, Drawn, PostBattleCleanup, CompleteAttackSequence
    }

    public partial class TriggerReceiver : ManagedBehaviour
    {
        public virtual int Priority => 0;
        public virtual bool RespondsToResolveOnBoard() => false;
        public virtual IEnumerator OnResolveOnBoard() { yield break; }
        public virtual bool RespondsToOtherCardResolve(PlayableCard otherCard) => false;
        public virtual IEnumerator OnOtherCardResolve(PlayableCard otherCard) { yield break; }
        public virtual bool RespondsToUpkeep(bool playerUpkeep) => false;
        public virtual IEnumerator OnUpkeep(bool playerUpkeep) { yield break; }
        public virtual bool RespondsToTurnEnd(bool playerTurnEnd) => false;
        public virtual IEnumerator OnTurnEnd(bool playerTurnEnd) { yield break; }
        public virtual bool RespondsToPreDeathAnimation(bool wasSacrifice) => false;
        public virtual IEnumerator OnPreDeathAnimation(bool wasSacrifice) { yield break; }
        public virtual bool RespondsToDie(bool wasSacrifice, PlayableCard killer) => false;
        public virtual IEnumerator OnDie(bool wasSacrifice, PlayableCard killer) { yield break; }
        public virtual bool RespondsToOtherCardDie(PlayableCard card, CardSlot deathSlot, bool fromCombat, PlayableCard killer) => false;
        public virtual IEnumerator OnOtherCardDie(PlayableCard card, CardSlot deathSlot, bool fromCombat, PlayableCard killer) { yield break; }
        public virtual bool RespondsToTakeDamage(PlayableCard source) => false;
        public virtual IEnumerator OnTakeDamage(PlayableCard source) { yield break; }
        public virtual bool RespondsToDealDamage(int amount, PlayableCard target) => false;
        public virtual IEnumerator OnDealDamage(int amount, PlayableCard target) { yield break; }
        public virtual bool RespondsToOtherCardDealtDamage(PlayableCard attacker, int amount, PlayableCard target) => false;
        public virtual IEnumerator OnOtherCardDealtDamage(PlayableCard attacker, int amount, PlayableCard target) { yield break; }
        public virtual bool RespondsToSlotTargetedForAttack(CardSlot slot, PlayableCard attacker) => false;
        public virtual IEnumerator OnSlotTargetedForAttack(CardSlot slot, PlayableCard attacker) { yield break; }
        public virtual bool RespondsToSacrifice() => false;
        public virtual IEnumerator OnSacrifice() { yield break; }
        public virtual bool RespondsToPlayFromHand() => false;
        public virtual IEnumerator OnPlayFromHand() { yield break; }
        public virtual bool RespondsToOtherCardAssignedToSlot(PlayableCard otherCard) => false;
        public virtual IEnumerator OnOtherCardAssignedToSlot(PlayableCard otherCard) { yield break; }
        public virtual bool RespondsToDrawn() => false;
        public virtual IEnumerator OnDrawn() { yield break; }
        public virtual bool RespondsToPostBattleCleanup() => false;
        public virtual IEnumerator OnPostBattleCleanup() { yield break; }
    }


    public abstract partial class AbilityBehaviour : TriggerReceiver
    {
        public abstract Ability Ability { get; }
        public PlayableCard Card => GetComponent<PlayableCard>();

        protected IEnumerator PreSuccessfulTriggerSequence()
        {
            Card?.Anim.StrongNegationEffect();
            yield break;
        }

        protected IEnumerator LearnAbility(float startDelay = 0f)
        {
            ProgressionData.LearnAbility(Ability);
            yield break;
        }
    }

    /// <summary>Sends a trigger to the receivers on one card.</summary>
    public partial class CardTriggerHandler : ManagedBehaviour
    {
        public readonly List<TriggerReceiver> receivers = new List<TriggerReceiver>();

        private List<TriggerReceiver> GetAllReceivers() => new List<TriggerReceiver>(receivers);

        public bool RespondsToTrigger(Trigger trigger, params object[] otherArgs) =>
            receivers.Any(r => GlobalTriggerHandler.ReceiverRespondsToTrigger(trigger, r, otherArgs));

        public IEnumerator OnTrigger(Trigger trigger, params object[] otherArgs)
        {
            foreach (var receiver in GetAllReceivers().OrderByDescending(r => r.Priority).ToList())
                if (receiver != null && GlobalTriggerHandler.ReceiverRespondsToTrigger(trigger, receiver, otherArgs))
                    yield return Singleton<GlobalTriggerHandler>.Instance.TriggerSequence(trigger, receiver, otherArgs);
        }
    }

    public partial class GlobalTriggerHandler : Singleton<GlobalTriggerHandler>
    {
        private static MethodInfo Find(TriggerReceiver receiver, string name) =>
            receiver.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                .FirstOrDefault(m => m.Name == name);

        public static bool ReceiverRespondsToTrigger(Trigger trigger, TriggerReceiver receiver, params object[] otherArgs) =>
            receiver != null && (bool)Find(receiver, "RespondsTo" + trigger).Invoke(receiver, otherArgs);

        public IEnumerator TriggerSequence(Trigger trigger, TriggerReceiver receiver, object[] otherArgs) =>
            (IEnumerator)Find(receiver, "On" + trigger).Invoke(receiver, otherArgs);

        /// <summary>Sends the trigger to every card on the board, in slot order, player's row first, then to the receivers on the slots (their modifications).</summary>
        public IEnumerator TriggerCardsOnBoard(Trigger trigger, bool triggerFacedown, params object[] otherArgs)
        {
            // The triggerFacedown argument is ignored in this stub, so face-down cards on the
            // board get the trigger too; the game itself passes a face-down card over unless
            // triggerFacedown is true.
            foreach (var card in Singleton<BoardManager>.Instance.CardsOnBoard)
                if (card != null && card.TriggerHandler.RespondsToTrigger(trigger, otherArgs))
                    yield return card.TriggerHandler.OnTrigger(trigger, otherArgs);
            foreach (var receiver in Singleton<BoardManager>.Instance.AllSlotsCopy.SelectMany(s => s.GetComponents<TriggerReceiver>()).ToList())
                if (receiver != null && ReceiverRespondsToTrigger(trigger, receiver, otherArgs))
                    yield return TriggerSequence(trigger, receiver, otherArgs);
        }
    }
}
