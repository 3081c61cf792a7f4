using System.Collections;
using DiskCardGame;
using HarmonyLib;
using UnityEngine;

namespace GALROVIA
{
    /// <summary>
    /// Shield layers on a card: each layer takes one hit in place of the card. Molting adds layers;
    /// 009's shield transform reads the count.
    /// </summary>
    public class GALROVIA_LifeShield : MonoBehaviour
    {
        private int stacks;

        public void AddShield(int amount)
        {
            stacks += amount;
        }

        public int GetStacks()
        {
            return stacks;
        }

        /// <summary>Spends one layer on a hit; false when none is left.</summary>
        public bool TryAbsorb()
        {
            if (stacks <= 0)
            {
                return false;
            }

            stacks--;
            return true;
        }
    }

    /// <summary>A hit on a card with a shield layer breaks the layer and deals no damage.</summary>
    [HarmonyPatch(typeof(PlayableCard), nameof(PlayableCard.TakeDamage))]
    internal static class LifeShieldTakeDamagePatch
    {
        private static bool Prefix(PlayableCard __instance, int damage, ref IEnumerator __result)
        {
            GALROVIA_LifeShield shield = __instance.GetComponent<GALROVIA_LifeShield>();
            if (damage <= 0 || shield == null || !shield.TryAbsorb())
            {
                return true;
            }

            __instance.Anim.LightNegationEffect();
            __result = Absorbed();
            return false;
        }

        private static IEnumerator Absorbed()
        {
            yield break;
        }
    }
}
