/*
 * Makes a card with the Fragile sigil die as soon as it takes any damage while alive on the board,
 * with the damage source credited as the killer.
 */
using System.Collections;           // IEnumerator（协程返回类型）需要
using DiskCardGame;                 // 游戏卡牌逻辑（PlayableCard 等）需要

namespace GALROVIA.Fragile
{
    public class FragileBehaviour : AbilityBehaviour
    {
        public override Ability Ability => FragileAPI.ability.Id;

        public override bool RespondsToTakeDamage(PlayableCard source)
        {
            if (Card == null || Card.Dead || !Card.OnBoard)
                return false;

            return true;
        }

        public override System.Collections.IEnumerator OnTakeDamage(PlayableCard source)
        {
            if (Card == null || Card.Dead)
                yield break;

            // The trigger sequence yields to other effects, so the card may already be dead
            // afterwards; the second check keeps it from dying twice.
            yield return PreSuccessfulTriggerSequence();

            if (Card == null || Card.Dead)
                yield break;

            yield return Card.Die(false, source, true);

            yield return LearnAbility(0.1f);
        }
    }
}
