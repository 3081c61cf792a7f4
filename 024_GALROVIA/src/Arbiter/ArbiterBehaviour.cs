/*
 * At its owner's upkeep, Arbiter hits random enemies triggerCount times through
 * ArbiterAPI.DealDamage, and raises triggerCount by one whenever a whole upkeep passes without a
 * kill.
 */
using DiskCardGame;
using InscryptionAPI;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using InscryptionAPI.Card;

namespace GALROVIA.Arbiter
{
    public class ArbiterBehaviour : AbilityBehaviour
    {
        public int triggerCount = 1;
        private bool killedThisTrigger = false;

        public override Ability Ability => ArbiterAPI.ability.Id;

        public override bool RespondsToUpkeep(bool playerUpkeep)
        {
            if (Card == null || Card.Dead || !Card.OnBoard) return false;
            // OpponentCard != playerUpkeep matches the upkeep of the card's own side.
            return Card.OpponentCard != playerUpkeep;
        }

        public override IEnumerator OnUpkeep(bool playerUpkeep)
        {
            if (Card == null || Card.Dead || !Card.OnBoard) yield break;

            yield return PreSuccessfulTriggerSequence();
            killedThisTrigger = false;

            // The count is copied so that the increment at the end cannot change this upkeep's
            // loop; for example, triggerCount 2 with no kill gives 2 hits now and 3 at the next
            // upkeep.
            int count = triggerCount;
            for (int i = 0; i < count; i++)
            {
                // Check if card is still valid
                if (Card == null || Card.Dead || !Card.OnBoard) break;

                // Deal 1 damage to a random opposing card
                yield return ArbiterAPI.DealDamage(Card, (killed) => {
                    if (killed) killedThisTrigger = true;
                });
                yield return new WaitForSeconds(0.15f);
            }
            if (!killedThisTrigger)
            {
                triggerCount++;
            }
        }
    }
}
