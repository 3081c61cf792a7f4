/*
 * Reports whether a card's Info.Abilities lists the registered sigil. It returns false for a null
 * card or before registration.
 */
using DiskCardGame;
using UnityEngine;

namespace GALROVIA.WolfJackal
{
    public static class WolfAndJackalTriggerAPI
    {
        public static bool HasWolfAndWarg(PlayableCard card)
        {
            if (card == null) return false;

            if (WolfAndJackalAPI.ability == null)
                return false;
            foreach (DiskCardGame.Ability ability in card.Info.Abilities)
            {
                if (ability == WolfAndJackalAPI.ability.Id)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Returns 2 for a card with the sigil and 1 otherwise. For example, a value of 3 times
        /// this gives 6 on such a card.
        /// </summary>
        public static int GetPassiveMultiplier(
            PlayableCard card
        )
        {
            return HasWolfAndWarg(card) ? 2 : 1;
        }
    }
}
