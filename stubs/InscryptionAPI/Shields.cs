// Stand-in for the modding library's shields: a hit on a card with a Death Shield breaks one shield
// (one carried by a temporary mod first, else the printed one, negated) through ShieldManager and deals no damage.
using System.Collections;
using System.Linq;
using DiskCardGame;
using HarmonyLib;

namespace InscryptionAPI.Card
{
    public static class ShieldManager
    {
        public static bool HasShield(PlayableCard card) => card.HasAbility(Ability.DeathShield);

        public static IEnumerator BreakShield(PlayableCard target, int damage, PlayableCard attacker)
        {
            CardModificationInfo mod = target.TemporaryMods.LastOrDefault(m => m.abilities.Contains(Ability.DeathShield));
            if (mod != null) mod.abilities.Remove(Ability.DeathShield);
            else target.AddTemporaryMod(new CardModificationInfo { negateAbilities = { Ability.DeathShield } });
            target.Anim.StrongNegationEffect();
            yield break;
        }
    }

    [HarmonyPatch(typeof(PlayableCard), nameof(PlayableCard.TakeDamage))]
    internal static class ShieldTakeDamagePatch
    {
        private static bool Prefix(PlayableCard __instance, int damage, PlayableCard attacker, ref IEnumerator __result)
        {
            if (damage <= 0 || __instance.Dead || !ShieldManager.HasShield(__instance)) return true;
            __result = ShieldManager.BreakShield(__instance, damage, attacker);
            return false;
        }
    }
}
