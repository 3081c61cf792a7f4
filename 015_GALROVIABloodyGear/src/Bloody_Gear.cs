/*
 * Adds a card ability, registered with the InscryptionAPI ability manager, that counts how many
 * times its bearer hits each enemy card and turns each dying victim into a Flesh card in the hand.
 * Two Harmony patches keep short-lived per-hit records: the TakeDamage patch opens a context for
 * each damage call and closes it when that call's coroutine ends, and the Die patch marks a hit as
 * lethal while its context is open. BloodyGearDamageManager makes sure each hit adds exactly one
 * to a per-target count, whichever side reports it first. When a hit or killed card dies, the
 * behaviour reads that count and spawns a Flesh whose attack and health equal it and which
 * inherits the dead card's tribes and abilities.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using BepInEx;
using BepInEx.Bootstrap;
using DiskCardGame;
using GBC;
using HarmonyLib;
using Pixelplacement;
using UnityEngine;
using UnityEngine.Rendering;
using System.Reflection;
using InscryptionAPI.Card;
using InscryptionAPI.Helpers;
using Pixelplacement.TweenSystem;

namespace GALROVIA.BloodyGear
{
    public static class BloodyGearAPI
    {
        /// <summary>
        /// Holds the registered ability; it is null until Init runs, and both the behaviour and the
        /// Die patch read its Id.
        /// </summary>
        public static AbilityManager.FullAbility ability;

        public static void Init()
        {
            AbilityInfo abilityInfo = ScriptableObject.CreateInstance<AbilityInfo>();
            abilityInfo.name = "Bloody Gear";
            abilityInfo.rulebookName = "Bloody Gear";
            abilityInfo.metaCategories = new List<AbilityMetaCategory>
            {
                AbilityMetaCategory.Part1Rulebook,
                AbilityMetaCategory.Part3Rulebook
            };
            abilityInfo.powerLevel = 4;
            abilityInfo.opponentUsable = false;

            // Point filtering keeps the icon's pixels sharp instead of blurring them when scaled.
            Texture abilityTex = TextureHelper.GetImageAsTexture("GalroVia_Bloody_Gear.png", FilterMode.Point);

            // The description field is not public, so it is set through reflection; if the field
            // is not found, the description is left unset and registration goes on.
            var descriptionField = typeof(AbilityInfo).GetField("rulebookDescription", BindingFlags.Instance | BindingFlags.NonPublic);
            if (descriptionField != null)
            {
                descriptionField.SetValue(abilityInfo, "When [creature] deals damage, give the struck creature 1 Blood. When it dies, create a Flesh in your hand.");
            }

            BloodyGearAPI.ability = AbilityManager.Add(
                "GALROVIA",
                abilityInfo,
                typeof(BloodyGearBehaviour),
                abilityTex
            );

            // Marks the ability as learned in the saved progression, checking first so the id is
            // never added twice.
            if (!ProgressionData.Data.learnedAbilities.Contains(ability.Id))
            {
                ProgressionData.Data.learnedAbilities.Add(ability.Id);
            }
        }
    }

    public class BloodyGearBehaviour : AbilityBehaviour
    {
        public override Ability Ability => BloodyGearAPI.ability.Id;

        public override bool RespondsToDealDamage(int amount, PlayableCard target)
        {
            // Only a hit of at least 1 damage on an actual card counts toward the Flesh.
            if (Card == null) return false;
            if (amount <= 0) return false;
            if (target == null) return false;
            return true;
        }

        public override IEnumerator OnDealDamage(int amount, PlayableCard target)
        {
            yield return PreSuccessfulTriggerSequence();

            // Checked again because the trigger sequence above yields first.
            if (Card == null || target == null) yield break;

            // A true result means the Die patch already counted this hit as the killing blow, so
            // the target is not tracked; OnOtherCardDie still responds because this card is the
            // killer.
            bool alreadyRegisteredAsLethal = BloodyGearDamageManager.RegisterDealDamage(target, Card, amount);

            if (alreadyRegisteredAsLethal)
            {
                yield break;
            }

            BloodTargets.Add(target);

            yield return new WaitForSeconds(0.15f);
        }

        public override bool RespondsToOtherCardDie(PlayableCard card, CardSlot deathSlot, bool fromCombat, PlayableCard killer)
        {
            if (Card == null) return false;
            if (card == null) return false;
            // Tracked cards cover hits that did not kill; the killer check covers the lethal hit
            // that skipped tracking.
            return BloodTargets.Contains(card) || killer == Card;
        }

        /// <summary>
        /// Kept per ability instance, so several cards with this sigil each track their own
        /// victims, and each may spawn a Flesh for the same death, all using the same shared count.
        /// </summary>
        private readonly HashSet<PlayableCard> BloodTargets = new HashSet<PlayableCard>();

        public override IEnumerator OnOtherCardDie(PlayableCard card, CardSlot deathSlot, bool fromCombat, PlayableCard killer)
        {
            yield return PreSuccessfulTriggerSequence();

            if (Card == null || card == null) yield break;
            // Checked again after the yield.
            if (!BloodTargets.Contains(card) && killer != Card) yield break;

            int damageCount = BloodyGearDamageManager.GetDamageCount(card);

            // The tribes are copied now, while the dying card's data is still read in the same
            // step as the count.
            List<Tribe> dyingTribes = null;
            if (card.Info != null && card.Info.tribes != null)
            {
                dyingTribes = new List<Tribe>(card.Info.tribes);
            }

            // Removed before the count check, so a victim with a zero count still leaves the set.
            BloodTargets.Remove(card);

            if (damageCount <= 0) yield break;

            // If the base Flesh card is not found by name, nothing is spawned.
            CardInfo base_card = CardLoader.GetCardByName("GALROVIA_BROKEN_FLESH");
            if (base_card == null) yield break;

            CardInfo fleshCard = base_card.Clone() as CardInfo;
            if (fleshCard == null) yield break;

            // The mod adds the difference needed to reach the damage count.
            CardModificationInfo statMod = new CardModificationInfo();
            // For example, with a base of 1 attack and 2 health and a count of 3, the adjustments
            // are +2 and +1, giving a 3/3; a count below a base stat gives a negative adjustment.
            statMod.attackAdjustment = damageCount - fleshCard.Attack;
            statMod.healthAdjustment = damageCount - fleshCard.Health;
            fleshCard.Mods.Add(statMod);

            if (dyingTribes != null)
            {
                fleshCard.tribes = new List<Tribe>(dyingTribes);
            }

            // Abilities are gathered from the dead card's ability list, then its permanent mods,
            // then its temporary mods; AddInheritedAbility drops duplicates, so each ability
            // appears once in first-seen order.
            List<Ability> inheritedAbilities = new List<Ability>();

            if (card.Info != null && card.Info.Abilities != null)
            {
                foreach (Ability ability in card.Info.Abilities)
                {
                    AddInheritedAbility(inheritedAbilities, ability);
                }
            }

            if (card.Info != null && card.Info.Mods != null)
            {
                foreach (CardModificationInfo mod in card.Info.Mods)
                {
                    if (mod == null || mod.abilities == null) continue;

                    foreach (Ability ability in mod.abilities)
                    {
                        AddInheritedAbility(inheritedAbilities, ability);
                    }
                }
            }

            // temporaryMods is a non-public field, so it is read by reflection; if the field is
            // missing or does not hold a list, this source is skipped.
            FieldInfo tempModsField = AccessTools.Field(typeof(PlayableCard), "temporaryMods");
            if (tempModsField != null)
            {
                List<CardModificationInfo> temporaryMods = tempModsField.GetValue(card) as List<CardModificationInfo>;
                if (temporaryMods != null)
                {
                    foreach (CardModificationInfo mod in temporaryMods)
                    {
                        if (mod == null || mod.abilities == null) continue;

                        foreach (Ability ability in mod.abilities)
                        {
                            AddInheritedAbility(inheritedAbilities, ability);
                        }
                    }
                }
            }

            if (inheritedAbilities.Count > 0)
            {
                // All inherited abilities go onto one mod, which is added only when at least one
                // was found.
                CardModificationInfo abilityMod = new CardModificationInfo();

                foreach (Ability ability in inheritedAbilities)
                {
                    abilityMod.abilities.Add(ability);
                }

                fleshCard.Mods.Add(abilityMod);
            }

            // The camera is moved to the default view before the card goes to the hand, with short
            // pauses on either side of the switch.
            if (ViewManager.Instance.CurrentView != View.Default)
            {
                yield return new WaitForSeconds(0.2f);
                ViewManager.Instance.SwitchToView(View.Default, false, false);
                yield return new WaitForSeconds(0.2f);
            }

            yield return Singleton<CardSpawner>.Instance.SpawnCardToHand(fleshCard, null, 0.25f);

            yield return new WaitForSeconds(0.45f);

            yield return LearnAbility(0.1f);

            yield return new WaitForSeconds(0.2f);

            // The view is changed to value 4 only if the camera is still on the default view.
            if (ViewManager.Instance.CurrentView == View.Default)
            {
                ViewManager.Instance.SwitchToView((View)4, false, false);
            }
        }

        /// <summary>
        /// Skips Ability.None and any ability already in the list, so the order of first appearance
        /// is kept.
        /// </summary>
        private static void AddInheritedAbility(List<Ability> abilities, Ability ability)
        {
            if (ability != Ability.None && !abilities.Contains(ability))
            {
                abilities.Add(ability);
            }
        }
    }

    /// <summary>
    /// One record per TakeDamage call in progress. Counted makes sure the hit adds to the count
    /// only once, even when both the Die patch and OnDealDamage report it; Lethal records that the
    /// Die patch was the one that counted it.
    /// </summary>
    public sealed class BloodyGearDamageContext
    {
        public PlayableCard Target;
        public PlayableCard Attacker;
        public int Amount;
        public bool Counted;
        public bool Lethal;
    }

    internal static class BloodyGearDamageManager
    {
        private class SharedDamageData
        {
            public int DamageCount;
        }

        /// <summary>
        /// Per-target hit counts. The weak table does not keep a card alive, so an entry is dropped
        /// along with its card. The counts are only ever incremented here.
        /// </summary>
        private static readonly ConditionalWeakTable<PlayableCard, SharedDamageData> SharedDamageCounts
            = new ConditionalWeakTable<PlayableCard, SharedDamageData>();

        /// <summary>
        /// Lists of open contexts for each target. A target's entry is removed once its last
        /// context ends.
        /// </summary>
        private static readonly Dictionary<PlayableCard, List<BloodyGearDamageContext>> ActiveContexts = new Dictionary<PlayableCard, List<BloodyGearDamageContext>>();

        public static BloodyGearDamageContext BeginDamage(PlayableCard target, PlayableCard attacker, int amount)
        {
            if (target == null) return null;

            BloodyGearDamageContext ctx = new BloodyGearDamageContext
            {
                Target = target,
                Attacker = attacker,
                Amount = amount
            };

            List<BloodyGearDamageContext> contexts;
            if (!ActiveContexts.TryGetValue(target, out contexts))
            {
                contexts = new List<BloodyGearDamageContext>();
                ActiveContexts.Add(target, contexts);
            }
            contexts.Add(ctx);

            return ctx;
        }

        /// <summary>
        /// Searches from newest to oldest, so if the same attacker has nested damage calls on one
        /// target, the innermost call is found. A null attacker matches contexts that also have a
        /// null attacker.
        /// </summary>
        private static BloodyGearDamageContext FindContext(PlayableCard target, PlayableCard attacker)
        {
            if (target == null) return null;

            List<BloodyGearDamageContext> contexts;
            if (!ActiveContexts.TryGetValue(target, out contexts)) return null;

            for (int i = contexts.Count - 1; i >= 0; i--)
            {
                BloodyGearDamageContext ctx = contexts[i];
                if (ctx != null && ctx.Attacker == attacker)
                {
                    return ctx;
                }
            }
            return null;
        }

        /// <summary>
        /// Counts only when Die runs inside an open TakeDamage call from this same attacker; a
        /// death from any other path, or a hit that is already counted, adds nothing.
        /// </summary>
        public static void RegisterLethalDamage(PlayableCard target, PlayableCard attacker)
        {
            BloodyGearDamageContext ctx = FindContext(target, attacker);

            if (ctx == null) return;
            if (ctx.Counted) return;

            SharedDamageData data = SharedDamageCounts.GetValue(target, _ => new SharedDamageData());
            data.DamageCount++;

            ctx.Counted = true;
            ctx.Lethal = true;
        }

        /// <summary>
        /// Returns true only when the Die patch has already counted this hit. If there is no open
        /// context, the hit is still counted and the result is false, so nothing stops it from
        /// being counted again later.
        /// </summary>
        public static bool RegisterDealDamage(PlayableCard target, PlayableCard attacker, int amount)
        {
            if (target == null || amount <= 0) return false;

            BloodyGearDamageContext ctx = FindContext(target, attacker);

            if (ctx != null && ctx.Counted)
            {
                return ctx.Lethal;
            }

            SharedDamageData data = SharedDamageCounts.GetValue(target, _ => new SharedDamageData());
            data.DamageCount++;

            if (ctx != null)
            {
                ctx.Counted = true;
            }

            return false;
        }

        public static int GetDamageCount(PlayableCard target)
        {
            if (target == null) return 0;

            SharedDamageData data;
            if (SharedDamageCounts.TryGetValue(target, out data))
            {
                return data.DamageCount;
            }

            return 0;
        }

        /// <summary>
        /// Removes just this context, so other damage calls still open on the same target stay
        /// findable.
        /// </summary>
        public static void EndDamage(BloodyGearDamageContext context)
        {
            if (context == null || context.Target == null) return;

            List<BloodyGearDamageContext> contexts;
            if (!ActiveContexts.TryGetValue(context.Target, out contexts)) return;

            contexts.Remove(context);
            if (contexts.Count == 0)
            {
                ActiveContexts.Remove(context.Target);
            }
        }
    }

    [HarmonyPatch(typeof(PlayableCard), "TakeDamage", new Type[] { typeof(int), typeof(PlayableCard) })]
    public static class BloodyGearTakeDamagePatch
    {
        [HarmonyPrefix]
        public static void Prefix(PlayableCard __instance, int damage, PlayableCard attacker, out BloodyGearDamageContext __state)
        {
            // Harmony passes __state from this prefix to the postfix of the same call, so each
            // call's context reaches the wrapper below.
            __state = BloodyGearDamageManager.BeginDamage(__instance, attacker, damage);
        }

        [HarmonyPostfix]
        public static void Postfix(ref IEnumerator __result, BloodyGearDamageContext __state)
        {
            if (__result == null || __state == null) return;

            // Wraps the returned coroutine so the context stays open for as long as the damage
            // sequence runs, including any Die call made inside it.
            __result = TrackDamage(__result, __state);
        }

        // The finally block runs whether the original coroutine finishes or the wrapper is
        // disposed early, so the context is closed in both cases and the inner coroutine is
        // disposed.
        private static IEnumerator TrackDamage(IEnumerator original, BloodyGearDamageContext context)
        {
            try
            {
                while (original.MoveNext())
                {
                    yield return original.Current;
                }
            }
            finally
            {
                IDisposable disposable = original as IDisposable;
                if (disposable != null)
                {
                    disposable.Dispose();
                }

                BloodyGearDamageManager.EndDamage(context);
            }
        }
    }

    [HarmonyPatch(typeof(PlayableCard), "Die", new Type[] { typeof(bool), typeof(PlayableCard), typeof(bool) })]
    public static class BloodyGearDiePatch
    {
        [HarmonyPrefix]
        public static void Prefix(PlayableCard __instance, bool wasSacrifice, PlayableCard killer)
        {
            // A sacrificed card is not counted as killed by the ability.
            if (wasSacrifice) return;
            if (__instance == null || killer == null) return;
            // Only a killer that carries this ability gets a lethal hit counted.
            if (!killer.HasAbility(BloodyGearAPI.ability.Id)) return;

            BloodyGearDamageManager.RegisterLethalDamage(__instance, killer);
        }
    }

    [BepInPlugin(PluginGuid, PluginName, PluginVersion)]
    public class BloodyGearPlugin : BaseUnityPlugin
    {
        public const string PluginGuid = "GALROVIA.Bloody_Gear_sigil";
        public const string PluginName = "GalroVia Bloody Gear Sigil";
        public const string PluginVersion = "1.0.0";

        private void Awake()
        {
            // Init has to run before patching because the Die patch reads
            // BloodyGearAPI.ability.Id, which would be null until the ability is registered.
            BloodyGearAPI.Init();

            Harmony harmony = new Harmony(PluginGuid);
            harmony.PatchAll(Assembly.GetExecutingAssembly());
        }
    }
}
