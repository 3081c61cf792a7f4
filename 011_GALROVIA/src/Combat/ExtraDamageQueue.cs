/*
 * Collects the damage dealt by extra attacks, tagged by side, and later resolves all of it in
 * order. ExtraCombatBridge adds one entry per attack. After the attack queue drains,
 * ExtraAttackQueue calls ResolveAll, which plays each entry through ExtraDamageResolver with 0.1
 * second pauses and then empties the list.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace GALROVIA.Combat
{
    public static class ExtraDamageQueue
    {
        private class DamageEntry
        {
            public bool playerAttack;
            public int damage;
        }

        private static List<DamageEntry> damages =
            new List<DamageEntry>();

        public static void Add(
            bool playerAttack,
            int damage)
        {
            // Only positive damage is kept, so HasDamage is true only when some extra attack
            // actually dealt damage.
            if (damage <= 0)
                return;

            damages.Add(
                new DamageEntry
                {
                    playerAttack = playerAttack,
                    damage = damage
                });
        }

        public static bool HasDamage()
        {
            return damages.Count > 0;
        }

        public static IEnumerator ResolveAll()
        {
            // Entries are resolved in insertion order. Adding to the list while this foreach runs
            // would make the List enumerator throw.
            foreach (
                DamageEntry entry in damages)
            {
                yield return
                    ExtraDamageResolver.Resolve(
                        entry.playerAttack,
                        entry.damage);

                yield return new WaitForSeconds(0.1f);
            }

            // The list is cleared only after every entry has been resolved. If the coroutine stops
            // early, the entries remain for the next call.
            damages.Clear();
        }
    }
}
