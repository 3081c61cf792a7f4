/*
 * Registers Undying Rest. A Harmony prefix on PlayableCard.Sacrifice replaces the sacrifice for
 * any card carrying this ability. The replacement coroutine keeps the stat, sound and marker
 * steps, fires the Sacrifice trigger and adds 2 Bones at the card's slot. It never kills the card.
 * The behaviour's OnSacrifice is reached through that trigger and only plays an effect and marks
 * the ability learned.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using InscryptionAPI.Card;
using InscryptionAPI.Helpers;
using DiskCardGame;
using UnityEngine;
using HarmonyLib;

namespace GALROVIA.UndyingRest
{
    public static class UndyingRestAPI
    {
        public static AbilityManager.FullAbility ability;
        public static Ability UndyingRestAbility;

        public static void Init()
        {
            AbilityInfo info = ScriptableObject.CreateInstance<AbilityInfo>();
            info.name = "Undying Rest";
            info.rulebookName = "Undying Rest";
            info.metaCategories = new List<AbilityMetaCategory> { AbilityMetaCategory.Part1Rulebook };
            info.powerLevel = 3;
            info.opponentUsable = false;
            info.canStack = false;

            Texture icon = TextureHelper.GetImageAsTexture("GalroVia_UndyingRest.png");
            FieldInfo fi = typeof(AbilityInfo).GetField("rulebookDescription", BindingFlags.NonPublic | BindingFlags.Instance);
            if (fi != null)
                fi.SetValue(info, "When [creature] is sacrificed, it does not perish and you gain 2 Bones.");

            ability = AbilityManager.Add("GALROVIA", info, typeof(UndyingRestBehaviour), icon);
            UndyingRestAbility = info.ability;
        }
    }

    public class UndyingRestBehaviour : AbilityBehaviour
    {
        public override Ability Ability => UndyingRestAPI.ability.Id;

        /// <summary>
        /// Uses the same ability check as the patch, so this handler fires from the Sacrifice
        /// trigger raised inside SacrificeWithoutDeath.
        /// </summary>
        public override bool RespondsToSacrifice()
        {
            return Card != null && !Card.Dead && Card.HasAbility(UndyingRestAPI.UndyingRestAbility);
        }

        public override IEnumerator OnSacrifice()
        {
            yield return PreSuccessfulTriggerSequence();
            Card.Anim.LightNegationEffect();
            yield return LearnAbility(0f);
            yield return new WaitForSeconds(0.25f);
        }
    }

    [HarmonyPatch(typeof(PlayableCard), "Sacrifice")]
    public static class UndyingRestPatch
    {
        /// <summary>
        /// Returning false skips the game's Sacrifice and hands back the replacement coroutine
        /// through __result. A null instance, or a card without the ability, keeps the normal path.
        /// </summary>
        public static bool Prefix(PlayableCard __instance, ref IEnumerator __result)
        {
            if (__instance == null || !__instance.HasAbility(UndyingRestAPI.UndyingRestAbility))
            {
                return true;
            }

            __result = SacrificeWithoutDeath(__instance);
            return false;
        }

        /// <summary>
        /// Nothing here calls Die, so the card stays in its slot, and card.Slot is still valid when
        /// the Bones are added.
        /// </summary>
        private static IEnumerator SacrificeWithoutDeath(PlayableCard card)
        {
            AscensionStatsData.TryIncrementStat(AscensionStat.Type.SacrificesMade);
            card.Anim.PlaySacrificeSound();

            // Cards that also have Sacrificial get particles and that sigil marked as learned,
            // while other cards have the hover marker deactivated. In both cases the marker is
            // hidden and the sacrifice mark is removed.
            if (card.HasAbility(Ability.Sacrificial))
            {
                card.Anim.SetSacrificeHoverMarkerShown(false);
                card.Anim.SetMarkedForSacrifice(false);
                card.Anim.PlaySacrificeParticles();
                ProgressionData.SetAbilityLearned(Ability.Sacrificial);
            }
            else
            {
                card.Anim.DeactivateSacrificeHoverMarker();
                card.Anim.SetSacrificeHoverMarkerShown(false);
                card.Anim.SetMarkedForSacrifice(false);
            }

            if (card.TriggerHandler.RespondsToTrigger(Trigger.Sacrifice))
            {
                yield return card.TriggerHandler.OnTrigger(Trigger.Sacrifice);
            }

            yield return ResourcesManager.Instance.AddBones(2, card.Slot);
        }
    }
}
