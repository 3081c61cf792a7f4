/*
 * Registers a Slow Strike ability when the plugin loads and counts, per attacking card, the
 * damaging hits each opposing card takes from it. On the second hit against the same target, that
 * target goes into a static set of marked cards, which the manager class can query, consume or
 * clear. Harmony patches are applied before the ability is registered.
 */
using System.Collections;
using System.Collections.Generic;
using DiskCardGame;
using HarmonyLib;
using InscryptionAPI.Card;
using BepInEx;
using UnityEngine;

namespace GALROVIA.SlowStrike
{
    [BepInPlugin("GALROVIA.SlowStrike", "GALROVIA Slow Strike", "1.0.0")]
    public class SlowStrikePlugin : BaseUnityPlugin
    {
        /// <summary>
        /// Init must finish before any SlowStrikeBehaviour reads Ability, since Ability reads the
        /// field Init fills.
        /// </summary>
        private void Awake()
        {
            Logger.LogInfo("[GALROVIA Slow Strike] Loading...");

            var harmony = new Harmony("GALROVIA.SlowStrike");
            harmony.PatchAll();

            SlowStrikeAPI.Init();

            Logger.LogInfo("[GALROVIA Slow Strike] Loaded!");
        }
    }

    public static class SlowStrikeAPI
    {
        /// <summary>
        /// Holds nothing until Init runs.
        /// </summary>
        public static AbilityManager.FullAbility ability;

        public static void Init()
        {
            var info = ScriptableObject.CreateInstance<AbilityInfo>();
            info.name = "Slow Strike";
            info.rulebookName = "Slow Strike";
            info.metaCategories = new List<AbilityMetaCategory>() { AbilityMetaCategory.Part1Rulebook };
            info.powerLevel = 4;
            info.opponentUsable = false;

            Texture image = InscryptionAPI.Helpers.TextureHelper.GetImageAsTexture("GalroVia_Slow_Strike.png");

            // The description is set through reflection on a non-public instance field; if the
            // field is not found, the ability is registered without it.
            var descField = typeof(AbilityInfo).GetField(
                "rulebookDescription",
                System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic
            );
            if (descField != null)
            {
                descField.SetValue(info, "When [creature] deals damage to the same opposing creature twice, that creature's next attack is negated.");
            }

            ability = AbilityManager.Add(
                "GALROVIA",
                info,
                typeof(SlowStrikeBehaviour),
                image
            );
        }
    }

    public class SlowStrikeBehaviour : AbilityBehaviour
    {
        public override Ability Ability => SlowStrikeAPI.ability.Id;

        /// <summary>
        /// Kept per behaviour instance, so each attacker counts its hits on each target separately.
        /// </summary>
        private readonly Dictionary<PlayableCard, int> damageCounts = new Dictionary<PlayableCard, int>();

        public override bool RespondsToDealDamage(int amount, PlayableCard target)
        {
            return Card != null && !Card.Dead && amount > 0 && target != null && !target.Dead && target.OpponentCard != Card.OpponentCard;
        }

        public override IEnumerator OnDealDamage(int amount, PlayableCard target)
        {
            if (Card == null || Card.Dead || target == null || target.Dead)
                yield break;

            int count = 0;
            // TryGetValue leaves count at 0 for an unseen target. For example, the first hit goes
            // 0 to 1 and is stored, the second goes 1 to 2, so the entry is removed and the target
            // marked, and a third hit starts again at 1.
            damageCounts.TryGetValue(target, out count);
            count++;

            if (count < 2)
            {
                damageCounts[target] = count;
                yield break;
            }

            damageCounts.Remove(target);

            // This sequence yields, so both cards are checked again before marking.
            yield return PreSuccessfulTriggerSequence();

            if (Card == null || Card.Dead || target == null || target.Dead)
                yield break;

            SlowStrikeManager.AddBlockedAttack(target);
            yield return LearnAbility(0.15f);
        }
    }

    public static class SlowStrikeManager
    {
        /// <summary>
        /// Shared by all behaviours; as a set, marking a card twice still leaves one mark.
        /// </summary>
        private static readonly HashSet<PlayableCard> blockedCards = new HashSet<PlayableCard>();

        public static void AddBlockedAttack(PlayableCard card)
        {
            if (card == null)
                return;

            blockedCards.Add(card);
        }

        public static bool HasBlockedAttack(PlayableCard card)
        {
            if (card == null)
                return false;

            return blockedCards.Contains(card);
        }

        /// <summary>
        /// Returns true only if a mark was present, and removes it so it applies once.
        /// </summary>
        public static bool ConsumeBlockedAttack(PlayableCard card)
        {
            if (card == null)
                return false;

            return blockedCards.Remove(card);
        }

        public static void RemoveCard(PlayableCard card)
        {
            if (card == null)
                return;

            blockedCards.Remove(card);
        }
    }
}
