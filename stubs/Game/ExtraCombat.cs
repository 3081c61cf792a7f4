// Stand-in for the card game's combat extras: the first act's combat manager with its damage weights, the
// currency bowl, the scales' two sides, the opponent's lives and its queue by slot, the queue and combat views,
// and the base sigils that draw a created card (DrawCopy, DrawCopyOnDeath, BeesOnHit, DrawAnt) or move the
// card (Squirrel Strafe, leaving a squirrel behind), with the rulebook entries of these and of Sniper and Sentry.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace DiskCardGame
{
    public partial class CombatPhaseManager3D : CombatPhaseManager
    {
        private List<Transform> damageWeights = new List<Transform>();

        /// <summary>A weight drops on the scales for each point of damage dealt straight to them.</summary>
        public IEnumerator VisualizeCardAttackingDirectly(CardSlot attackingSlot, CardSlot targetSlot, int damage)
        {
            for (int i = 0; i < damage; i++)
                damageWeights.Add(new GameObject("DamageWeight").transform);
            yield break;
        }
    }

    public partial class CurrencyBowl : Singleton<CurrencyBowl>
    {
        /// <summary>The coins drop into the bowl; nothing is drawn here.</summary>
        public IEnumerator ShowGain(int amount, bool enterFromAbove = false, bool noTutorial = false)
        {
            yield return new WaitForSeconds(0.1f * amount);
        }
    }

    public partial class Scales3D
    {
        public Vector3 PlayerSide { get; } = new Vector3(-1f, 0f, 0f);
        public Vector3 OpponentSide { get; } = new Vector3(1f, 0f, 0f);
    }

    public partial class LifeManager
    {
        public Scales3D Scales3D { get; } = new Scales3D();
    }

    public partial class Opponent
    {
        public int NumLives { get; set; } = 1;

        /// <summary>A new card of that info joins the queue for the slot.</summary>
        public IEnumerator QueueCard(CardInfo cardInfo, CardSlot slot, bool setStartPosition = true, bool playSound = true, bool addToQueue = true)
        {
            var card = CardSpawner.SpawnPlayableCard(cardInfo);
            card.OpponentCard = true;
            card.QueuedSlot = slot;
            if (addToQueue) Queue.Add(card);
            yield break;
        }
    }

    public partial class BoardManager
    {
        public View CombatView => View.Board;
        public View QueueView => View.OpponentQueue;

        public PlayableCard GetCardQueuedForSlot(CardSlot slot) =>
            Singleton<TurnManager>.Instance.Opponent.Queue.FirstOrDefault(c => c != null && c.QueuedSlot == slot);
    }

    /// <summary>When played, a copy of the card without this sigil is drawn.</summary>
    public partial class DrawCopy : DrawCreatedCard
    {
        public override Ability Ability => Ability.DrawCopy;
        protected override CardInfo CardToDraw
        {
            get
            {
                var copy = (CardInfo)Card.Info.Clone();
                copy.Mods.Add(new CardModificationInfo { negateAbilities = new List<Ability> { Ability.DrawCopy } });
                return copy;
            }
        }
        public override bool RespondsToResolveOnBoard() => true;
        public override IEnumerator OnResolveOnBoard() => CreateDrawnCard();
    }

    /// <summary>When it dies, a copy of the card is drawn.</summary>
    public partial class DrawCopyOnDeath : DrawCreatedCard
    {
        public override Ability Ability => Ability.DrawCopyOnDeath;
        protected override CardInfo CardToDraw => (CardInfo)Card.Info.Clone();
        public override bool RespondsToDie(bool wasSacrifice, PlayableCard killer) => true;
        public override IEnumerator OnDie(bool wasSacrifice, PlayableCard killer) => CreateDrawnCard();
    }

    /// <summary>When it is hit, a Bee is drawn.</summary>
    public partial class BeesOnHit : DrawCreatedCard
    {
        public override Ability Ability => Ability.BeesOnHit;
        protected override CardInfo CardToDraw => CardLoader.GetCardByName("Bee");
        public override bool RespondsToTakeDamage(PlayableCard source) => true;
        public override IEnumerator OnTakeDamage(PlayableCard source) => CreateDrawnCard();
    }

    /// <summary>When played, an Ant is drawn.</summary>
    public partial class DrawAnt : DrawCreatedCard
    {
        public override Ability Ability => Ability.DrawAnt;
        protected override CardInfo CardToDraw => CardLoader.GetCardByName("Ant");
        public override bool RespondsToResolveOnBoard() => true;
        public override IEnumerator OnResolveOnBoard() => CreateDrawnCard();
    }

    /// <summary>At its owner's turn end the card moves one slot, to the right first, turning back at a wall or a card,
    /// and leaves a squirrel in the slot it left.</summary>
    public partial class SquirrelStrafe : AbilityBehaviour
    {
        private bool movingLeft;

        public override Ability Ability => Ability.SquirrelStrafe;
        public override bool RespondsToTurnEnd(bool playerTurnEnd) => Card.OpponentCard != playerTurnEnd;

        public override IEnumerator OnTurnEnd(bool playerTurnEnd)
        {
            var board = Singleton<BoardManager>.Instance;
            CardSlot from = Card.Slot;
            CardSlot to = board.GetAdjacent(from, movingLeft);
            if (to == null || to.Card != null)
            {
                movingLeft = !movingLeft;
                to = board.GetAdjacent(from, movingLeft);
            }
            if (to == null || to.Card != null) yield break;
            yield return PreSuccessfulTriggerSequence();
            yield return board.AssignCardToSlot(Card, to);
            yield return PostSuccessfulMoveSequence(from);
        }

        protected virtual IEnumerator PostSuccessfulMoveSequence(CardSlot cardSlot)
        {
            if (cardSlot.Card == null)
                yield return Singleton<BoardManager>.Instance.CreateCardInSlot(CardLoader.GetCardByName("Squirrel"), cardSlot);
        }
    }

    public static partial class AbilitiesUtil
    {
        private static void AddDrawAndMoveSigils()
        {
            foreach (var ability in new[] { Ability.DrawCopy, Ability.DrawCopyOnDeath, Ability.BeesOnHit, Ability.DrawAnt, Ability.SquirrelStrafe, Ability.Sniper, Ability.Sentry })
                AllData.Add(BaseInfo(ability, 0, AbilityMetaCategory.Part1Rulebook));
            BehaviourTypes[Ability.DrawCopy] = typeof(DrawCopy);
            BehaviourTypes[Ability.DrawCopyOnDeath] = typeof(DrawCopyOnDeath);
            BehaviourTypes[Ability.BeesOnHit] = typeof(BeesOnHit);
            BehaviourTypes[Ability.DrawAnt] = typeof(DrawAnt);
            BehaviourTypes[Ability.SquirrelStrafe] = typeof(SquirrelStrafe);
        }
    }
}
