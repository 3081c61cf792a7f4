/*
 * After each attack, this behaviour spends one of the player's bones without the usual spend
 * display. Every second successful spend gives the card one stored extra attack through
 * ExtraAttackState. The spend count is kept per component instance and is not reset anywhere in
 * this class.
 */
using System.Collections;
using DiskCardGame;
using InscryptionAPI.Card;
using GALROVIA.Combat;
using UnityEngine;

namespace GALROVIA.BoneStrike
{
    public class BoneStrikeBehaviour : ExtendedAbilityBehaviour
    {
        public static Ability ability;

        private int bonesSpent = 0;

        public override Ability Ability => BoneStrikeAPI.ability.Id;

        public IEnumerator OnAttack()
        {
            // Opponent cards return early, so only the player's cards spend bones.
            if (Card == null || Card.Dead || Card.OpponentCard)
            {
                yield break;
            }

            ResourcesManager resources = Singleton<ResourcesManager>.Instance;

            if (resources == null)
            {
                yield break;
            }

            int before = resources.PlayerBones;
            if (before <= 0)
            {
                Debug.Log("[BoneStrike] No bones");
                yield break;
            }

            bool spent = false;

            try
            {
                BoneStrikeState.SilentSpend = true;
                yield return resources.SpendBones(1);

                int after = resources.PlayerBones;
                Debug.Log($"[BoneStrike] before={before} after={after}");

                // Success is read from the bone count going down. For example, before=3 and
                // after=2 counts as spent, while an unchanged count exits below.
                if (after < before)
                {
                    spent = true;
                }
            }
            finally
            {
                BoneStrikeState.SilentSpend = false;
            }

            if (!spent)
            {
                Debug.Log("[BoneStrike] Spend failed");
                yield break;
            }

            bonesSpent++;
            Debug.Log($"[BoneStrike] spent count={bonesSpent}");

            // Counts 1 and 3 add nothing; counts 2 and 4 each add one stored attack.
            if (bonesSpent % 2 == 0)
            {
                ExtraAttackState.AddStored(Card, 1);
                Debug.Log("[BoneStrike] Attack +1");
            }
        }
    }
}
