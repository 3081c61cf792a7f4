using System.Collections;
using System.Collections.Generic;
using DiskCardGame;
using GALROVIA.Pelt;
using HarmonyLib;

namespace GALROVIA.Incorporal
{
    /// <summary>
    /// Marks a card as Incorporal while at least one source (such as a Netherworld slot) holds it so;
    /// the card shows the ghost look for as long as it is. An Incorporal card cannot be hit, and it
    /// cannot hit enemies.
    /// </summary>
    public class IncorporalState : ManagedBehaviour
    {
        private readonly HashSet<object> sources = new HashSet<object>();

        public static IncorporalState GetOrCreate(PlayableCard card)
        {
            if (card == null) return null;
            return card.GetComponent<IncorporalState>() ?? card.gameObject.AddComponent<IncorporalState>();
        }

        public void Apply(object source)
        {
            sources.Add(source);
            GhostCard.Apply(GetComponent<PlayableCard>());
        }

        public void Remove(object source)
        {
            sources.Remove(source);
            if (sources.Count > 0) return;
            GhostCard.Remove(GetComponent<PlayableCard>());
            Destroy(this);
        }
    }

    /// <summary>Damage between enemies is none where either of them is Incorporal.</summary>
    [HarmonyPatch(typeof(PlayableCard), nameof(PlayableCard.TakeDamage))]
    internal static class IncorporalTakeDamagePatch
    {
        private static bool Prefix(PlayableCard __instance, PlayableCard attacker, ref IEnumerator __result)
        {
            if (attacker == null || attacker.OpponentCard == __instance.OpponentCard
                || (__instance.GetComponent<IncorporalState>() == null && attacker.GetComponent<IncorporalState>() == null))
            {
                return true;
            }

            __result = NoDamage();
            return false;
        }

        private static IEnumerator NoDamage()
        {
            yield break;
        }
    }
}
