/*
 * Buffs the bearer when it sacrifices another card. The Harmony prefix starts OnSacrifice, which
 * adds a temporary mod of +N power and +N health, where N is the sacrificed card's tribe count.
 */
using DiskCardGame;
using System.Collections;
using UnityEngine;

namespace GALROVIA.Gorebound
{
    public class GoreboundBehaviour : AbilityBehaviour
    {
        public override Ability Ability => GoreboundAPI.ability.Id;

        public IEnumerator OnSacrifice(PlayableCard sacrificedCard)
        {
            // Nothing happens if the bearer is missing or dead, or if it is the card being
            // sacrificed.
            if (Card == null || Card.Dead)
                yield break;
            if (sacrificedCard == null || sacrificedCard == Card)
                yield break;
            Card.Anim.StrongNegationEffect();
            int tribeCount = 0;
            if (sacrificedCard.Info.tribes != null)
            {
                tribeCount = sacrificedCard.Info.tribes.Count;
            }
            Debug.Log("[GALROVIA Gorebound] Tribe count = " + tribeCount);
            if (tribeCount > 0)
            {
                // Two tribes gives +2/+2. With zero tribes no mod is added, but the animation and
                // LearnAbility still run.
                CardModificationInfo mod = new CardModificationInfo(tribeCount, tribeCount);
                Card.AddTemporaryMod(mod);
                Card.RenderCard();
            }
            yield return LearnAbility();
        }
    }
}
