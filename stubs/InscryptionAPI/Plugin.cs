// Stand-in for the modding library's own plugin: the chainloader loads it like any plugin, and it
// patches the game so that the library's custom triggers and passive buffs reach the cards.
using System.Linq;
using BepInEx;
using DiskCardGame;
using HarmonyLib;
using InscryptionAPI.Card;
using InscryptionAPI.Triggers;

namespace InscryptionAPI
{
    [BepInPlugin("cyantist.inscryption.api", "API", "1.0.0")]
    public class Plugin : BaseUnityPlugin
    {
        private void Awake() => new Harmony("cyantist.inscryption.api").PatchAll(typeof(Plugin).Assembly);
    }

    /// <summary>Before a card takes damage, each behaviour on the board that answers changes the amount, highest priority first.</summary>
    [HarmonyPatch(typeof(PlayableCard), nameof(PlayableCard.TakeDamage))]
    internal static class ModifyDamageTakenPatch
    {
        private static void Prefix(PlayableCard __instance, ref int damage, PlayableCard attacker)
        {
            int originalDamage = damage;
            var modifiers = Singleton<BoardManager>.Instance.CardsOnBoard
                .SelectMany(c => c.TriggerHandler.receivers).OfType<IModifyDamageTaken>()
                .OrderByDescending(m => m.TriggerPriority(__instance, originalDamage, attacker)).ToList();
            foreach (var modifier in modifiers)
                if (modifier.RespondsToModifyDamageTaken(__instance, damage, attacker, originalDamage))
                    damage = modifier.OnModifyDamageTaken(__instance, damage, attacker, originalDamage);
        }
    }

    /// <summary>A card on the board gets the passive attack that every extended ability on the board gives it.</summary>
    [HarmonyPatch(typeof(PlayableCard), "GetPassiveAttackBuffs")]
    internal static class PassiveAttackBuffsPatch
    {
        private static void Postfix(PlayableCard __instance, ref int __result)
        {
            if (!__instance.OnBoard) return;
            __result += Singleton<BoardManager>.Instance.CardsOnBoard.SelectMany(c => c.TriggerHandler.receivers)
                .OfType<ExtendedAbilityBehaviour>().Where(b => b != null).Sum(b => b.GetPassiveAttackBuff(__instance));
        }
    }

    /// <summary>The same for passive health.</summary>
    [HarmonyPatch(typeof(PlayableCard), "GetPassiveHealthBuffs")]
    internal static class PassiveHealthBuffsPatch
    {
        private static void Postfix(PlayableCard __instance, ref int __result)
        {
            if (!__instance.OnBoard) return;
            __result += Singleton<BoardManager>.Instance.CardsOnBoard.SelectMany(c => c.TriggerHandler.receivers)
                .OfType<ExtendedAbilityBehaviour>().Where(b => b != null).Sum(b => b.GetPassiveHealthBuff(__instance));
        }
    }
}
