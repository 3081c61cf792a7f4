/*
 * Runs one extra attack through the game's SlotAttackSlot with no delay. It measures the damage
 * dealt as the change in the manager's DamageDealtThisPhase across the attack, then passes that
 * amount and the attacker's side to ExtraDamageQueue. Both static fields are overwritten on every
 * call.
 */
using System.Collections;
using DiskCardGame;

namespace GALROVIA.Combat
{
    public static class ExtraCombatBridge
    {
        // 本次攻击总伤害
        public static int DamageThisAttack;

        public static CombatPhaseManager Manager;

        public static IEnumerator ExecuteAttack(
            CardSlot attacker,
            CardSlot target)
        {
            // If no CombatPhaseManager instance exists, the attack is skipped and no damage is
            // recorded.
            Manager =
                Singleton<CombatPhaseManager>
                    .Instance;

            if (Manager == null)
                yield break;

            // 记录执行前伤害
            DamageThisAttack = 0;

            // The counter is read just before the attack so that only this attack's share is
            // measured.
            int before =
                Manager.DamageDealtThisPhase;

            yield return Manager
                .SlotAttackSlot(
                    attacker,
                    target,
                    0f);

            // 计算本次攻击伤害
            DamageThisAttack =
                Manager.DamageDealtThisPhase -
                before;

            // 交给全局伤害队列
            ExtraDamageQueue.Add(
                attacker.IsPlayerSlot,
                DamageThisAttack);
        }
    }
}
