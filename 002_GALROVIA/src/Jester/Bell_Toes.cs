/*
 * Defines two Jester card abilities and registers them with the Inscryption API. Bell Toes reacts
 * when its card kills an opposing card in combat: the card goes back to the player's hand, and a
 * card named by its "BellToes" extended property (or Squirrel) is spawned and resolved in the slot
 * it left. Toe Bell reacts when its card dies by playing a card from the player's hand into its
 * slot, picked by the "ToeBell" property or at random. Each behaviour's Ability property reads the
 * FullAbility stored by JesterAPI.Init, so Init has to run before these behaviours are used.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using DiskCardGame;
using InscryptionAPI.Card;
using InscryptionAPI.Helpers;
using UnityEngine;
using Object = UnityEngine.Object;

namespace GALROVIA.Jester
{
    public class BellToesBehaviour : AbilityBehaviour
    {
        public static Ability ability;
        private const string EXTENDED_PROPERTY = "BellToes";
        private const string DEFAULT_CARD = "Squirrel";
        
        public override Ability Ability => JesterAPI.BellToesAbility.Id;

        /// <summary>
        /// Responds only while this card is alive in a slot, the dead card is on the other side
        /// (its OpponentCard differs), the death came from combat, and this card dealt the kill.
        /// Any failed check returns false, so OnOtherCardDie does not run.
        /// </summary>
        public override bool RespondsToOtherCardDie(PlayableCard card, CardSlot deathSlot, bool fromCombat, PlayableCard killer)
        {
            if (Card == null || !Card.OnBoard || Card.Dead || Card.Slot == null)
            {
                return false;
            }
            if (card == null)
            {
                return false;
            }
            if (!fromCombat)
            {
                return false;
            }
            if (card.OpponentCard == Card.OpponentCard)
            {
                return false;
            }
            if (killer != Card)
            {
                return false;
            }
            return true;
        }

        public override IEnumerator OnOtherCardDie(PlayableCard card, CardSlot deathSlot, bool fromCombat, PlayableCard killer)
        {
            // The slot is captured before the card is moved to hand, so the spawn lands in the
            // slot the card held when it made the kill.
            var targetSlot = Card.Slot;
            if (targetSlot == null)
            {
                yield break;
            }

            // Runs after the slot check but before the spawn name is looked up, so the trigger
            // still shows even if loading the card then fails and the coroutine stops.
            yield return PreSuccessfulTriggerSequence();

            // Get the card name to spawn from extended property
            string spawnedCardName = Card.Info.GetExtendedProperty(EXTENDED_PROPERTY);
            // A null or empty property value falls back to DEFAULT_CARD, so a card without
            // "BellToes" set spawns a Squirrel.
            if (string.IsNullOrEmpty(spawnedCardName))
            {
                spawnedCardName = DEFAULT_CARD;
            }

            // Load the card to spawn
            var spawnedInfo = CardLoader.GetCardByName(spawnedCardName);
            // An unknown name ends the coroutine here, after the trigger sequence but before the
            // card leaves the board.
            if (spawnedInfo == null)
            {
                yield break;
            }
            
            // Clone the card info to avoid modifying the original
            spawnedInfo = spawnedInfo.Clone() as CardInfo;
            if (spawnedInfo == null)
            {
                yield break;
            }

            var hand = Singleton<PlayerHand>.Instance;
            if (hand == null)
            {
                yield break;
            }

            // The camera goes to the default view and pauses briefly. The card then goes to hand
            // with a 0.25 tween before the board-centre view is shown for the spawn.
            Singleton<ViewManager>.Instance.SwitchToView(View.Default, false, false);
            yield return new WaitForSeconds(0.1f);

            // Return the Jester to hand
            yield return hand.AddCardToHand(Card, Vector3.zero, 0.25f);
            yield return new WaitForSeconds(0.1f);

            // Switch view to show the card placement
            Singleton<ViewManager>.Instance.SwitchToView(View.BoardCenter, false, false);
            yield return new WaitForSeconds(0.25f);

            // Spawn the card in the Jester's former slot
            var spawned = CardSpawner.SpawnPlayableCard(spawnedInfo);
            
            if (spawned == null)
            {
                yield break;
            }

            // Resolves the spawned card into the slot saved at the start. The final true argument
            // lets its resolve-on-board triggers run.
            yield return Singleton<BoardManager>.Instance.ResolveCardOnBoard(spawned, targetSlot, 0.1f, null, true);
            yield return new WaitForSeconds(0.1f);
            
            yield return LearnAbility(0f);
        }
    }

    public static class JesterAPI
    {
        public static AbilityManager.FullAbility BellToesAbility;
        public static AbilityManager.FullAbility ToeBellAbility;

        /// <summary>
        /// Builds an AbilityInfo for each ability, loads its texture and rulebook text, and
        /// registers it under the "GALROVIA" prefix. The returned FullAbility goes into the static
        /// field that the matching behaviour's Ability property reads. Both abilities are
        /// Part1Rulebook entries and not usable by the opponent.
        /// </summary>
        public static void Init()
        {
            // Register BellToes ability
            var bellToesInfo = ScriptableObject.CreateInstance<AbilityInfo>();
            bellToesInfo.name = "Bell Toes";
            bellToesInfo.rulebookName = "Bell Toes";
            bellToesInfo.metaCategories = new List<AbilityMetaCategory>() { AbilityMetaCategory.Part1Rulebook };
            bellToesInfo.powerLevel = 3;
            bellToesInfo.opponentUsable = false;
            
            Texture bellToesTex = TextureHelper.GetImageAsTexture("GalroVia_BellToes.png");
            
            // rulebookDescription is non-public, so it is written through reflection. If the field
            // lookup returns null, the description is left unset and registration still goes
            // ahead.
            var descField = typeof(AbilityInfo).GetField("rulebookDescription", 
                System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
            if (descField != null)
            {
                descField.SetValue(bellToesInfo, "When [creature] kills, it returns to your hand and leaves a card in its place.");
            }

            BellToesAbility = AbilityManager.Add(
                "GALROVIA",
                bellToesInfo,
                typeof(BellToesBehaviour),
                bellToesTex
            );

            // Register ToeBell ability
            var toeBellInfo = ScriptableObject.CreateInstance<AbilityInfo>();
            toeBellInfo.name = "Toe Bell";
            toeBellInfo.rulebookName = "Toe Bell";
            toeBellInfo.metaCategories = new List<AbilityMetaCategory>() { AbilityMetaCategory.Part1Rulebook };
            toeBellInfo.powerLevel = 0;
            toeBellInfo.opponentUsable = false;
            
            Texture toeBellTex = TextureHelper.GetImageAsTexture("GalroVia_ToeBell.png");
            
            descField = typeof(AbilityInfo).GetField("rulebookDescription", 
                System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
            if (descField != null)
            {
                descField.SetValue(toeBellInfo, "When [creature] dies, a chosen card from your hand is placed in its position.");
            }

            ToeBellAbility = AbilityManager.Add(
                "GALROVIA",
                toeBellInfo,
                typeof(ToeBellBehaviour),
                toeBellTex
            );
        }
    }

    public class ToeBellBehaviour : AbilityBehaviour
    {
        public static Ability ability;
        private const string EXTENDED_PROPERTY = "ToeBell";
        
        public override Ability Ability => JesterAPI.ToeBellAbility.Id;

        /// <summary>
        /// Fires only if the dying card still has a slot and the hand holds at least one card with
        /// Info. An empty hand returns false, so OnDie does not start with nothing to play.
        /// </summary>
        public override bool RespondsToDie(bool wasSacrifice, PlayableCard killer)
        {
            if (Card == null || Card.Slot == null)
            {
                return false;
            }
            
            var hand = Singleton<PlayerHand>.Instance;
            if (hand == null)
            {
                return false;
            }
            
            foreach (var handCard in hand.CardsInHand)
            {
                if (handCard != null && handCard.Info != null)
                {
                    return true;
                }
            }
            
            return false;
        }

        public override IEnumerator OnDie(bool wasSacrifice, PlayableCard killer)
        {
            var targetSlot = Card.Slot;
            if (targetSlot == null)
            {
                yield break;
            }
            
            var hand = Singleton<PlayerHand>.Instance;
            if (hand == null)
            {
                yield break;
            }

            PlayableCard selectedCard = null;

            // Check if a specific card is specified via extended property
            string specifiedCard = Card.Info.GetExtendedProperty(EXTENDED_PROPERTY);
            // When the "ToeBell" property names a card, the first hand card whose Info.name
            // matches it exactly is taken, and later duplicates are ignored.
            if (!string.IsNullOrEmpty(specifiedCard))
            {
                // Find the specified card in hand
                foreach (var handCard in hand.CardsInHand)
                {
                    if (handCard != null && handCard.Info != null && handCard.Info.name == specifiedCard)
                    {
                        selectedCard = handCard;
                        break;
                    }
                }
            }

            // If no specific card or specified card not found, pick randomly
            if (selectedCard == null)
            {
                var availableCards = new List<PlayableCard>();
                foreach (var handCard in hand.CardsInHand)
                {
                    if (handCard != null && handCard.Info != null)
                    {
                        availableCards.Add(handCard);
                    }
                }
                
                if (availableCards.Count == 0)
                {
                    yield break;
                }
                
                // Random.Range with int bounds excludes the upper bound, so with three available
                // cards the index is 0, 1 or 2.
                selectedCard = availableCards[UnityEngine.Random.Range(0, availableCards.Count)];
            }

            yield return PreSuccessfulTriggerSequence();

            // The selected hand card is played directly into the slot the dying card held.
            yield return hand.PlayCardOnSlot(selectedCard, targetSlot);
            
            yield return LearnAbility(0.5f);
        }
    }
}
