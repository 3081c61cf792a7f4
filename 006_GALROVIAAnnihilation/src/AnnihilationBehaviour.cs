/*
 * At the end of its owner's turn, the card kills each enemy card below 2 Health and gets +1 Power
 * for each kill. Then it shows the learn-ability step. Targets are collected first, and each one
 * is checked again before it is killed, since earlier deaths can change the board.
 */
using System.Collections;
using System.Collections.Generic;
using DiskCardGame;
using InscryptionAPI.Card;
using UnityEngine;

namespace GALROVIA.Annihilation
{
    public class AnnihilationBehaviour : AbilityBehaviour
    {
        public static Ability ability;

        public override Ability Ability
        {
            get
            {
                // Works only after AnnihilationAPI.Init has filled AnnihilationAPI.ability.
                return AnnihilationAPI.ability.Id;
            }
        }

        public override bool RespondsToTurnEnd(bool playerTurnEnd)
        {
            if (Card == null || Card.Dead || !Card.OnBoard)
                return false;

            // Fires only when its owner's turn ends: for a player card when playerTurnEnd is true,
            // and for an opponent card when it is false.
            return Card.OpponentCard != playerTurnEnd;
        }

        public override IEnumerator OnTurnEnd(bool playerTurnEnd)
        {
            if (Card == null || Card.Dead || !Card.OnBoard)
                yield break;

            yield return PreSuccessfulTriggerSequence();

            List<PlayableCard> targets = GetAnnihilationTargets();

            foreach (PlayableCard target in targets)
            {
                // Each target is checked again because the list was built before any deaths in
                // this loop.
                if (target == null || target.Dead || !target.OnBoard)
                    continue;

                if (target.Health >= 2)
                    continue;

                yield return target.Die(false, Card, true);

                yield return new WaitForSeconds(0.25f);

                // The card may die during a target's death, and then it gets no Power.
                if (Card != null && !Card.Dead && Card.OnBoard)
                {
                    CardModificationInfo mod =
                        new CardModificationInfo(1, 0);

                    Card.AddTemporaryMod(mod);

                    Card.RenderCard();
                    Card.Anim.LightNegationEffect();
                }
            }

            // Learn ability only after all targets are handled
            if (Card != null && !Card.Dead)
            {
                // Runs once, even if nothing was killed.
                yield return LearnAbility(0f);
            }
        }

        private List<PlayableCard> GetAnnihilationTargets()
        {
            List<PlayableCard> targets = new List<PlayableCard>();

            List<CardSlot> enemySlots = GetEnemySlots();

            foreach (CardSlot slot in enemySlots)
            {
                if (slot == null || slot.Card == null)
                    continue;

                PlayableCard target = slot.Card;

                if (target.Dead || !target.OnBoard)
                    continue;

                if (target.Health < 2)
                {
                    targets.Add(target);
                }
            }

            return targets;
        }

        private List<CardSlot> GetEnemySlots()
        {
            BoardManager board = Singleton<BoardManager>.Instance;

            // With no board, the list is empty and nothing dies.
            if (board == null)
                return new List<CardSlot>();

            // Enemy slots are the other side of the board from this card: player slots for an
            // opponent card, opponent slots otherwise.
            if (Card.OpponentCard)
            {
                return board.PlayerSlotsCopy;
            }

            return board.OpponentSlotsCopy;
        }
    }
}
