/*
 * Runs one extra attack through the game's own slot-to-slot attack, so its triggers and effects
 * happen as usual, while keeping that attack out of the phase damage total. It reads the total
 * before and after, restores the earlier total through the property's non-public setter, and hands
 * the measured damage to the extra damage queue for the attacker's side. Every step of the wrapped
 * attack, nested coroutines included, runs with the additional attack flag set.
 */
using System.Collections;
using System;
using System.Reflection;
using DiskCardGame;
using InscryptionAPI.Triggers;
using UnityEngine;

namespace GALROVIA.Combat
{
	public static class ExtraCombatBridge
	{
		public static CombatPhaseManager Manager;
		public static int DamageThisAttack = 0;

		private static readonly MethodInfo DamageSetter =
			typeof(CombatPhaseManager)
				.GetProperty(
					"DamageDealtThisPhase",
					BindingFlags.Public
					| BindingFlags.Instance)
				?.GetSetMethod(true);

		public static IEnumerator ExecuteAttack(
			CardSlot attacker,
			CardSlot target,
			bool allowDeadAttacker = false)
		{
			Manager =
				CombatPhaseManager.Instance;

			if (Manager == null)
				yield break;

			if (attacker == null
				|| target == null
				|| attacker.Card == null
				|| (attacker.Card.Dead && !allowDeadAttacker))
				yield break;

			DamageThisAttack = 0;

			bool directAttack =
				target.Card == null;

			int attackBefore = attacker.Card.Attack;

			// ===== 准备攻击 ===== 
			if (ViewManager.Instance != null && BoardManager.Instance != null)
			{
				ViewManager.Instance.SwitchToView(BoardManager.Instance.CombatView, false, false); 
				yield return new WaitForSeconds (0.1f);
			}

			// ===== 记录伤害变化 =====
			int before =
				Manager.DamageDealtThisPhase;

			// ===== 执行完整原版处理（触发器、伤口等） =====
			yield return RunAdditionalAttack(Manager.SlotAttackSlot(
				attacker,
				target,
				0
			));

			int after =
				Manager.DamageDealtThisPhase;

			// ===== 计算真实伤害 =====
			if (directAttack)
			{
				// A direct attack counts the Attack value read before the strike, not the phase
				// delta. Otherwise before 3 and after 7 give 4, and a negative delta gives 0.
				DamageThisAttack =
					Mathf.Max(0, attackBefore);
			}
			else
			{
				DamageThisAttack =
					Mathf.Max(
						0,
						after - before
					);
			}

			// ===== 恢复原伤害统计 =====
			if (DamageSetter == null)
			{
				Debug.LogError("[GALROVIA] 无法获取 DamageDealtThisPhase 的私有 setter。");
				// Without the setter, or if restoring fails below, the method ends with the damage
				// still in the phase total and nothing queued.
				yield break;
			}

			try
			{
				DamageSetter.Invoke(Manager, new object[] { before });
			}
			catch (Exception ex)
			{
				Debug.LogError("[GALROVIA] 恢复原版战斗伤害统计失败：" + ex);
				yield break;
			}

			// ===== 将真实伤害记录到队列 =====
			if (DamageThisAttack > 0)
			{
				ExtraDamageQueue.Add(
					attacker.IsPlayerSlot,
					DamageThisAttack
				);
			}
		}

        static IEnumerator RunAdditionalAttack(IEnumerator routine)
        {
			if (routine == null) yield break;
			try
			{
				while (true)
				{
					bool moved = false;
					object current = null;
					// The flag is set only while the routine advances and is restored right after,
					// so other coroutines running between steps see their own value.
					bool previous = CustomAttackResolver.IsAdditionalAttack;
					try
					{
						CustomAttackResolver.IsAdditionalAttack = true;
						moved = routine.MoveNext();
						if (moved) current = routine.Current;
					}
					finally
					{
						CustomAttackResolver.IsAdditionalAttack = previous;
					}

                    if (!moved) break;

                    var nested = current as IEnumerator;
                    if (nested != null)
                        yield return RunAdditionalAttack(nested);
                    else
                        yield return current;
                    current = null;
                }
			}
			finally
			{
                if (routine is IDisposable disposable) disposable.Dispose();
            }
        }
    }
}
