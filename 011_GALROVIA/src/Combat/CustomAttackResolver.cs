/*
 * Lets callers queue extra attacks from one slot to another and wait, as coroutines, until the
 * shared queue has run them.
 */
using System.Collections;
using System.Collections.Generic;
using DiskCardGame;

namespace GALROVIA.Combat
{
	public static class CustomAttackResolver
	{
        public static bool IsAdditionalAttack = false;
		public static IEnumerator RequestAttack(
			CardSlot attacker,
			CardSlot target)
		{
			return RequestAttack(attacker, target, false);
		}

		public static IEnumerator RequestAttack(
			CardSlot attacker,
			CardSlot target,
			bool allowDeadAttacker)
		{
			// An invalid or dead attacker ends the call at once without queueing anything;
			// allowDeadAttacker lets a dead card still strike.
			if (attacker == null
				|| target == null
				|| attacker.Card == null
				|| (attacker.Card.Dead && !allowDeadAttacker))
				yield break;

			ExtraAttackQueue.AttackRequest request =
				ExtraAttackQueue.Enqueue(
					attacker,
					target,
					allowDeadAttacker);

			if (request == null)
				yield break;

			while (!request.completed)
				yield return null;
		}

		public static IEnumerator RequestAttacks(
			CardSlot attacker,
			CardSlot target,
			int count,
			bool allowDeadAttacker = false)
		{
			if (count <= 0
				|| attacker == null
				|| target == null
				|| attacker.Card == null
				|| (attacker.Card.Dead && !allowDeadAttacker))
				yield break;

			ExtraAttackQueue.AttackRequest lastRequest = null;

			for (int i = 0; i < count; i++)
			{
				ExtraAttackQueue.AttackRequest request =
					ExtraAttackQueue.Enqueue(
						attacker,
						target,
						allowDeadAttacker);

				if (request != null)
					lastRequest = request;
			}

			if (lastRequest == null)
				yield break;

			// Waiting on the last request is enough because the queue marks every waiting request
			// completed together once it drains; count 3 queues three hits and waits for all of
			// them.
			while (!lastRequest.completed)
				yield return null;
		}
    }
}
