/*
 * Keeps a per-card tally of kills. The death hook fires only when the dying card's killer is the
 * card carrying this ability, and it adds one to that card's entry in a static dictionary shared
 * by every instance. GetKillCount lets the combat patch read the tally, giving zero for a null or
 * unknown card, and Clear drops a card's entry.
 */
using System.Collections;
using System.Collections.Generic;
using DiskCardGame;

namespace GALROVIA.CrimsonRush
{
    public class CrimsonRushBehaviour : AbilityBehaviour
    {
        /// <summary>
        /// Static, so a tally outlives any one behaviour instance and lasts until Clear removes
        /// that card's key.
        /// </summary>
        private static readonly Dictionary<PlayableCard, int> KillCounts = new Dictionary<PlayableCard, int>();

        public override Ability Ability
        {
            get
            {
                return CrimsonRushAPI.ability.Id;
            }
        }

        public static int GetKillCount(PlayableCard card)
        {
            if (card == null)
            {
                return 0;
            }

            int count;
            if (KillCounts.TryGetValue(card, out count))
            {
                return count;
            }

            return 0;
        }

        public override bool RespondsToOtherCardDie(PlayableCard card,CardSlot deathSlot,bool fromCombat,PlayableCard killer)
        {
            return killer == Card;
        }

        public override IEnumerator OnOtherCardDie(PlayableCard card,CardSlot deathSlot,bool fromCombat,PlayableCard killer)
        {
            yield return PreSuccessfulTriggerSequence();

            // The tally is left unchanged if the owner died during the trigger sequence.
            if (Card == null || Card.Dead)
            {
                yield break;
            }

            int count = GetKillCount(Card);

            // For example, a first kill stores 1 and a second stores 2.
            KillCounts[Card] = count + 1;

            yield return LearnAbility(0.25f);
        }

        public static void Clear(PlayableCard card)
        {
            if (card == null)
            {
                return;
            }

            KillCounts.Remove(card);
        }
    }
}
