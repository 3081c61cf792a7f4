/*
 * Runs extra attack requests one at a time, in the order they arrive. Enqueue adds the request to
 * a static FIFO and starts ProcessQueue on the GameFlowManager if no processor is running. The
 * processor executes each request through ExtraCombatBridge with a 0.1 second gap. Once the queue
 * is empty, it resolves the accumulated extra damage in one pass through ExtraDamageQueue.
 */
using System.Collections;
using System.Collections.Generic;
using DiskCardGame;
using UnityEngine;

namespace GALROVIA.Combat
{
    public static class ExtraAttackQueue
    {
        // 攻击请求（指定目标槽位）
        private class AttackRequest
        {
            /// <summary>
            /// Slots are stored rather than cards, so the attack uses whatever card stands in the
            /// attacker slot when the request is executed.
            /// </summary>
            public CardSlot attacker;
            public CardSlot target;
        }

        // 全局攻击队列
        private static Queue<AttackRequest> queue =
            new Queue<AttackRequest>();

        // 协程状态
        private static bool running = false;

        // 入队
        public static void Enqueue(
            CardSlot attacker,
            CardSlot target)
        {
            // Invalid requests, meaning a null slot or a missing or dead attacker, are dropped
            // without notice.
            if (attacker == null ||
                target == null)
                return;

            if (attacker.Card == null ||
                attacker.Card.Dead)
                return;

            queue.Enqueue(
                new AttackRequest
                {
                    attacker = attacker,
                    target = target
                });

            // StartCoroutine runs ProcessQueue up to its first yield straight away, so running is
            // already true before Enqueue returns. A second Enqueue in the same frame therefore
            // only adds to the queue.
            if (!running)
            {
                Singleton<GameFlowManager>
                    .Instance
                    .StartCoroutine(
                        ProcessQueue());
            }
        }

        // 队列处理器
        private static IEnumerator ProcessQueue()
        {
            running = true;

            // The count is checked again on every pass, so requests enqueued while an attack plays
            // are handled in this same loop.
            while (queue.Count > 0)
            {
                AttackRequest attack =
                    queue.Dequeue();

                yield return
                    ExtraCombatBridge
                        .ExecuteAttack(
                            attack.attacker,
                            attack.target);

                // Each attack is followed by a 0.1 second pause before the next request is
                // dequeued.
                yield return new WaitForSeconds(0.1f);
            }

            // 统一结算额外攻击累积伤害
            if (ExtraDamageQueue.HasDamage())
            {
                // Damage is resolved only after every queued attack has finished, not after each
                // one.
                yield return
                    ExtraDamageQueue
                        .ResolveAll();
            }

            running = false;

            // Requests that arrive while damage is being resolved see running still true and start
            // nothing, so the processor restarts itself to handle them.
            if (queue.Count > 0)
            {
                Singleton<GameFlowManager>
                    .Instance
                    .StartCoroutine(
                        ProcessQueue());
            }
        }
    }
}
