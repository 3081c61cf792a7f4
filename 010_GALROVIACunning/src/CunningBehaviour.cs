using System;
using System.Collections.Generic;
using System.Linq;
using InscryptionAPI;
using DiskCardGame;
using UnityEngine;
using InscryptionAPI.Helpers;
using InscryptionAPI.Card;
using GALROVIA.Cunning;

namespace GALROVIA.Cunning
{
    /// <summary>
    /// Buffs its own card's attack by the number of distinct abilities on the card opposite; any
    /// missing link gives 0.
    /// </summary>
    public class CunningBehaviour : ExtendedAbilityBehaviour
    {
        public static Ability ability;

        public override Ability Ability
        {
            // This throws if read before CunningAPI.Init has set the field.
            get{ return CunningAPI.ability.Id; }
        }

        // This ability gives bonus power during battle stage
        public override int GetPassiveAttackBuff(PlayableCard target)
        {
            // Checked first because every later guard dereferences Card.
            if (Card == null)
                return 0;

            // Only apply to the creature with this ability
            if (Card.Dead || !Card.OnBoard)
                return 0;

            // Only buff the card that has this ability
            if (target != Card)
                return 0;

            // Check if there's a card opposite
            if (Card.Slot == null || Card.Slot.opposingSlot == null)
                return 0;

            // An empty opposing slot gives null here, which the next guard turns into 0.
            PlayableCard opposingCard = Card.Slot.opposingSlot.Card;

            // If there's no opposing card, don't give power bonus
            if (opposingCard == null || opposingCard.Dead)
                return 0;

            // Count all sigils on opposing creature
            // Example: the opposing card has A and B, and a mod adds B again. If B does not stack,
            // the result is 2.
            return GetSigilCount(opposingCard);
        }

        // Helper method to count all active sigils on a card
        private static int GetSigilCount(PlayableCard card)
        {
            if (card == null || card.Info == null)
                return 0;

            // Count abilities from base info and temporary mods
            List<Ability> allAbilities = new List<Ability>();

            // Add base abilities
            if (card.Info.Abilities != null)
                allAbilities.AddRange(card.Info.Abilities);

            // Add temporary mod abilities
            if (card.TemporaryMods != null)
            {
                // All mods are added before any negation runs, so a negation removes an ability
                // whichever mod, or the base info, supplied it.
                foreach (var mod in card.TemporaryMods)
                {
                    if (mod != null && mod.abilities != null)
                        allAbilities.AddRange(mod.abilities);
                }

                // Remove negated abilities
                foreach (var mod in card.TemporaryMods)
                {
                    if (mod != null && mod.negateAbilities != null)
                    {
                        // RemoveAll drops every copy, not just one.
                        allAbilities.RemoveAll(ability => mod.negateAbilities.Contains(ability));
                    }
                }
            }

            // Remove non-distinct duplicates
            allAbilities = AbilitiesUtil.RemoveNonDistinctNonStacking(allAbilities);

            // Count the distinct abilities
            return allAbilities.Count;
        }
    }
}
