// Stand-in for the card game's board and battle: four slots a side facing each other, turns of upkeep,
// combat and turn end, the scales, bones and the player's hand.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace DiskCardGame
{
    public partial class CardSlot : ManagedBehaviour
    {
        public PlayableCard Card { get; set; }
        public bool IsPlayerSlot { get; set; }
        public int Index { get; set; }
        public CardSlot opposingSlot;
    }

    public partial class BoardManager : Singleton<BoardManager>
    {
        public List<CardSlot> playerSlots = new List<CardSlot>();
        public List<CardSlot> opponentSlots = new List<CardSlot>();
        public PlayableCard CurrentSacrificeDemandingCard { get; set; }

        public List<CardSlot> PlayerSlotsCopy => new List<CardSlot>(playerSlots);
        public List<CardSlot> OpponentSlotsCopy => new List<CardSlot>(opponentSlots);
        public List<CardSlot> AllSlotsCopy => playerSlots.Concat(opponentSlots).ToList();
        public List<PlayableCard> CardsOnBoard => AllSlotsCopy.Where(s => s.Card != null).Select(s => s.Card).ToList();

        /// <summary>Lays out a new board: four empty slots a side, each facing the other side's slot of the same index; an earlier board's slots are gone.</summary>
        public void Initialize()
        {
            foreach (var old in Resources.FindObjectsOfTypeAll<CardSlot>()) Object.Destroy(old.gameObject);
            playerSlots.Clear();
            opponentSlots.Clear();
            for (int i = 0; i < 4; i++)
            {
                playerSlots.Add(new GameObject("PlayerSlot" + i).AddComponent<CardSlot>());
                opponentSlots.Add(new GameObject("OpponentSlot" + i).AddComponent<CardSlot>());
                playerSlots[i].IsPlayerSlot = true;
                playerSlots[i].Index = opponentSlots[i].Index = i;
                playerSlots[i].opposingSlot = opponentSlots[i];
                opponentSlots[i].opposingSlot = playerSlots[i];
            }
        }

        public List<CardSlot> GetSlots(bool getPlayerSlots) => getPlayerSlots ? PlayerSlotsCopy : OpponentSlotsCopy;

        public CardSlot GetAdjacent(CardSlot slot, bool adjacentOnLeft)
        {
            var row = GetSlots(slot.IsPlayerSlot);
            int i = slot.Index + (adjacentOnLeft ? -1 : 1);
            return i >= 0 && i < row.Count ? row[i] : null;
        }

        public List<CardSlot> GetAdjacentSlots(CardSlot slot) =>
            new[] { GetAdjacent(slot, true), GetAdjacent(slot, false) }.Where(s => s != null).ToList();

        public IEnumerator AssignCardToSlot(PlayableCard card, CardSlot slot, float transitionDuration = 0.1f, System.Action tweenCompleteCallback = null, bool resolveTriggers = true)
        {
            if (card.Slot != null && card.Slot.Card == card) card.Slot.Card = null;
            card.Slot = slot;
            card.OpponentCard = !slot.IsPlayerSlot;
            slot.Card = card;
            // The callback fires at once and transitionDuration is ignored, whereas the game calls
            // it when the card's move to the slot finishes.
            tweenCompleteCallback?.Invoke();
            if (resolveTriggers)
                yield return Singleton<GlobalTriggerHandler>.Instance.TriggerCardsOnBoard(Trigger.OtherCardAssignedToSlot, false, card);
        }

        public IEnumerator ResolveCardOnBoard(PlayableCard card, CardSlot slot, float tweenLength = 0.1f, System.Action landOnBoardCallback = null, bool resolveTriggers = true)
        {
            yield return AssignCardToSlot(card, slot, tweenLength, landOnBoardCallback, resolveTriggers);
            if (!resolveTriggers) yield break;
            if (card.TriggerHandler.RespondsToTrigger(Trigger.ResolveOnBoard))
                yield return card.TriggerHandler.OnTrigger(Trigger.ResolveOnBoard);
            foreach (var other in CardsOnBoard.Where(c => c != card))
                if (other.TriggerHandler.RespondsToTrigger(Trigger.OtherCardResolve, card))
                    yield return other.TriggerHandler.OnTrigger(Trigger.OtherCardResolve, card);
        }

        public IEnumerator CreateCardInSlot(CardInfo info, CardSlot slot, float transitionLength = 0.1f, bool resolveTriggers = true)
        {
            yield return ResolveCardOnBoard(CardSpawner.SpawnPlayableCard(info), slot, transitionLength, null, resolveTriggers);
        }
    }

    public partial class TurnManager : Singleton<TurnManager>
    {
        public bool IsPlayerTurn { get; private set; } = true;
        public int TurnNumber { get; private set; }
        public bool GameEnded { get; set; }

        /// <summary>One side's turn: each card's upkeep, the player's draw phase, the opponent's queued cards played, combat, turn-end triggers; the battle ends once the scales tip by 5; the opponent then queues its plan's next turn.</summary>
        public IEnumerator PlayTurn(bool playerTurn)
        {
            IsPlayerTurn = playerTurn;
            TurnNumber++;
            foreach (var card in Singleton<BoardManager>.Instance.CardsOnBoard)
                if (card != null) yield return card.OnUpkeep(playerTurn);
            if (playerTurn) yield return CardDrawPiles3D.Instance.DrawPhaseSequence();
            if (!playerTurn) yield return Opponent.PlayCardsInQueue();
            yield return Singleton<CombatPhaseManager>.Instance.DoCombatPhase(playerTurn);
            yield return Singleton<GlobalTriggerHandler>.Instance.TriggerCardsOnBoard(Trigger.TurnEnd, false, playerTurn);
            if (!GameEnded && Mathf.Abs(Singleton<LifeManager>.Instance.Balance) >= 5) GameEnded = true;
            if (!playerTurn) yield return Opponent.QueueNextTurn();
        }
    }

    public partial class CombatPhaseManager : Singleton<CombatPhaseManager>
    {
        public bool CombatInProgress { get; private set; }
        /// <summary>Damage the attacks of this combat phase dealt straight to the scales, which take it when the phase ends.</summary>
        public int DamageDealtThisPhase { get; private set; }

        public IEnumerator DoCombatPhase(bool playerIsAttacker)
        {
            CombatInProgress = true;
            DamageDealtThisPhase = 0;
            foreach (var slot in Singleton<BoardManager>.Instance.GetSlots(playerIsAttacker))
                if (slot.Card != null && !slot.Card.Dead && slot.Card.Attack > 0)
                    yield return SlotAttackSequence(slot);
            if (DamageDealtThisPhase > 0)
                yield return Singleton<LifeManager>.Instance.ShowDamageSequence(DamageDealtThisPhase, DamageDealtThisPhase, !playerIsAttacker);
            CombatInProgress = false;
        }

        public IEnumerator SlotAttackSequence(CardSlot slot)
        {
            foreach (var target in slot.Card.GetOpposingSlots())
                if (slot.Card != null && !slot.Card.Dead)
                    yield return SlotAttackSlot(slot, target);
        }

        public IEnumerator SlotAttackSlot(CardSlot attackingSlot, CardSlot opposingSlot, float waitAfter = 0f)
        {
            yield return Singleton<GlobalTriggerHandler>.Instance.TriggerCardsOnBoard(Trigger.SlotTargetedForAttack, false, opposingSlot, attackingSlot.Card);
            PlayableCard attacker = attackingSlot.Card;
            // A dying card still strikes (its last strikes) until it has left its slot.
            if (attacker == null || (attacker.Dead && !attacker.OnBoard) || attacker.Attack <= 0 || attacker.AttackIsBlocked(opposingSlot)) yield break;
            if (attacker.CanAttackDirectly(opposingSlot))
            {
                DamageDealtThisPhase += attacker.Attack;
                yield break;
            }
            PlayableCard target = opposingSlot.Card;
            int damage = attacker.Attack;
            int overkill = damage - target.Health;
            yield return target.TakeDamage(damage, attacker);
            if (overkill > 0)
                yield return DealOverkillDamage(overkill, attackingSlot, opposingSlot);
        }

        /// <summary>Damage past the card's health goes on to the card queued behind it, if any.</summary>
        public IEnumerator DealOverkillDamage(int damage, CardSlot attackingSlot, CardSlot opposingSlot)
        {
            PlayableCard queued = Singleton<BoardManager>.Instance.GetCardQueuedForSlot(opposingSlot);
            if (queued != null)
                yield return queued.TakeDamage(damage, attackingSlot.Card);
        }
    }

    /// <summary>The scales: damage dealt to each side.</summary>
    public partial class LifeManager : Singleton<LifeManager>
    {
        public int PlayerDamage { get; private set; }
        public int OpponentDamage { get; private set; }
        public int Balance => OpponentDamage - PlayerDamage;

        /// <summary>
        /// Only the damage total changes here. numWeights, the waits, the alternate prefab and the
        /// view change are ignored and nothing is shown, whereas the game drops that many weights
        /// on the scales.
        /// </summary>
        public IEnumerator ShowDamageSequence(int damage, int numWeights, bool toPlayer, float waitAfter = 0.125f, GameObject alternateWeightPrefab = null, float waitBeforeCalcDamage = 0f, bool changeView = true)
        {
            if (toPlayer) PlayerDamage += damage; else OpponentDamage += damage;
            yield break;
        }
    }

    public partial class ResourcesManager : Singleton<ResourcesManager>
    {
        public int PlayerBones { get; private set; }

        public IEnumerator AddBones(int amount, CardSlot slot = null)
        {
            PlayerBones += amount;
            yield return ShowAddBones(amount, slot);
        }

        public IEnumerator SpendBones(int amount)
        {
            PlayerBones -= amount;
            yield return ShowSpendBones(amount);
        }
    }

    public partial class PlayerHand : Singleton<PlayerHand>
    {
        public List<PlayableCard> CardsInHand { get; } = new List<PlayableCard>();

        public IEnumerator AddCardToHand(PlayableCard card)
        {
            // The card only joins the list, whereas the game also moves it into the hand and lays
            // out the hand.
            CardsInHand.Add(card);
            yield break;
        }

        public void RemoveCardFromHand(PlayableCard card) => CardsInHand.Remove(card);

        /// <summary>Plays a card from the hand: the sacrifices it demands, its bones, then it resolves in the chosen slot.</summary>
        public IEnumerator PlayCardOnSlot(PlayableCard card, CardSlot slot, List<CardSlot> sacrifices)
        {
            var board = Singleton<BoardManager>.Instance;
            board.CurrentSacrificeDemandingCard = card;
            foreach (var sacrifice in sacrifices.Where(s => s.Card != null))
                yield return sacrifice.Card.Sacrifice();
            board.CurrentSacrificeDemandingCard = null;
            if (card.Info.BonesCost > 0)
                yield return Singleton<ResourcesManager>.Instance.SpendBones(card.Info.BonesCost);
            RemoveCardFromHand(card);
            yield return board.ResolveCardOnBoard(card, slot);
            if (card.TriggerHandler.RespondsToTrigger(Trigger.PlayFromHand))
                yield return card.TriggerHandler.OnTrigger(Trigger.PlayFromHand);
        }
    }
}
