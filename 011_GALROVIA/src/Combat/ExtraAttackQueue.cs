/*
 * Runs queued extra attacks one at a time on a single coroutine and settles pending extra damage
 * between batches. Each request is checked again when dequeued, since the attacker may have died
 * or left while waiting. All waiting requests are marked completed together, and only once both
 * queues are empty.
 */
namespace GALROVIA.Combat { using System.Collections; using System.Collections.Generic; using DiskCardGame; using UnityEngine;
/// <summary>
/// The processing coroutine starts only when none is running; later requests join the queue it is
/// already draining.
/// </summary>
public static class ExtraAttackQueue{static Queue<AttackRequest>queue=new Queue<AttackRequest>();static List<AttackRequest>waitingRequests=new List<AttackRequest>();static bool running=false;public class AttackRequest{public CardSlot attacker;public CardSlot target;public bool completed;public bool allowDeadAttacker;public AttackRequest(){}}public static AttackRequest Enqueue(CardSlot attacker,CardSlot target,bool allowDeadAttacker=false){if(attacker==null||target==null||attacker.Card==null||(attacker.Card.Dead&&!allowDeadAttacker))return null;AttackRequest request=new AttackRequest{attacker=attacker,target=target,completed=false,allowDeadAttacker=allowDeadAttacker};queue.Enqueue(request);waitingRequests.Add(request);if(!running){running=true;GameFlowManager.Instance.StartCoroutine(ProcessQueue());}return request;}
static IEnumerator ProcessQueue() { 
        while(queue.Count>0||ExtraDamageQueue.HasDamage()){
            while(queue.Count>0){
                AttackRequest data=queue.Dequeue();
                if(data.attacker!=null && data.target!=null && data.attacker.Card!=null && (!data.attacker.Card.Dead || data.allowDeadAttacker)){
                    yield return ExtraCombatBridge.ExecuteAttack(
                        data.attacker,
                        data.target,
                        data.allowDeadAttacker
                    );
                }

                // The pause follows each request, including ones skipped as invalid.
                yield return new WaitForSeconds(0.1f);
            }
            if(ExtraDamageQueue.HasDamage())
                yield return ExtraDamageQueue.ResolveAll();
        }
        foreach(AttackRequest request in waitingRequests)
            request.completed=true;
        waitingRequests.Clear();
        running=false;
        // Both queues are checked again after running is cleared, and a new pass starts if either
        // still holds work.
        if(queue.Count>0 || ExtraDamageQueue.HasDamage()){
            running=true;
            GameFlowManager.Instance.StartCoroutine(ProcessQueue());
        }
    }}
}
