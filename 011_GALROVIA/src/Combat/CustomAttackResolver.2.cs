/*
 * Offers an iterator for requesting one extra attack. It only checks that the attacker slot holds
 * a live card and then queues the slot pair on ExtraAttackQueue, which runs requests one after
 * another.
 */
using System.Collections;
using DiskCardGame;
using HarmonyLib;

namespace GALROVIA.Combat
{
    public static class CustomAttackResolver
    {
        public static bool IsAdditionalAttack =
            false;

        // 外部统一请求额外攻击
        //
        // attacker = 本回合攻击链中的攻击者
        // target   = 攻击者当前实际对位的目标格
        //
        // 语义：
        // 1. 不做原版 CanAttackDirect 判定
        // 2. 只排队，不同步等待
        // 3. 队列处理器串行执行
        public static IEnumerator RequestAttack(
            CardSlot attacker,
            CardSlot target)
        {
            // Because this is an iterator, none of these checks and no enqueue happen until the
            // caller iterates it, for example with yield return. A bare call does nothing.
            if (attacker == null || target == null)
                yield break;

            if (attacker.Card == null ||
                attacker.Card.Dead)
                yield break;

            // Enqueue repeats these checks and may start the queue processor, so control returns
            // here at once, before the attack runs.
            ExtraAttackQueue.Enqueue(
                attacker,
                target);

            // 不 yield return
        }
    }
}
