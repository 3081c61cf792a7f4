/*
 * Registers a card ability that gives 3 Bones for each creature sacrificed to summon the card that
 * has it. Awake calls Init to register the ability, which stores it in the static field that the
 * behaviour's Ability property reads. It then applies a Harmony prefix on PlayableCard.Sacrifice.
 * The prefix finds the card currently demanding sacrifices and, if that card has the behaviour
 * component, starts its coroutine with the sacrificed card. The coroutine adds the Bones at that
 * card's slot.
 */
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using BepInEx;
using DiskCardGame;
using HarmonyLib;
using InscryptionAPI.Card;
using InscryptionAPI.Helpers;
using UnityEngine;

namespace GALROVIA.BonesFeast
{
    public static class BonesFeastAPI
    {
        /// <summary>
        /// Assigned by Init; the Ability getter dereferences it, so it must be set before any
        /// behaviour asks for its Ability.
        /// </summary>
        public static InscryptionAPI.Card.AbilityManager.FullAbility ability;

        public static void Init()
        {
            AbilityInfo info = ScriptableObject.CreateInstance<AbilityInfo>();
            info.name = "Bones Feast";
            info.rulebookName = "Bones Feast";
            info.metaCategories = new List<AbilityMetaCategory>
            {
                AbilityMetaCategory.Part1Rulebook
            };
            info.powerLevel = 5;
            info.opponentUsable = false;
            info.canStack = false;

            Texture art =
                TextureHelper.GetImageAsTexture(
                    "GalroVia_Bones_Feast.png",
                    FilterMode.Point);

            // The description is written through a non-public instance field; if the field is not
            // found, it stays unset and registration still goes ahead.
            FieldInfo rulebookField =
                typeof(AbilityInfo).GetField(
                    "rulebookDescription",
                    BindingFlags.Instance | BindingFlags.NonPublic);

            if (rulebookField != null)
            {
                rulebookField.SetValue(
                    info,
                    "When a creature is sacrificed to summon [creature], gain 3 Bones from it.");
            }

            ability =
                InscryptionAPI.Card.AbilityManager.Add(
                    "GALROVIA",
                    info,
                    typeof(BonesFeastBehaviour),
                    art);
        }
    }

    public class BonesFeastBehaviour : AbilityBehaviour
    {
        public override Ability Ability
        {
            get { return BonesFeastAPI.ability.Id; }
        }

        public IEnumerator OnSacrifice(PlayableCard sacrificedCard)
        {
            Debug.Log("[GALROVIA Bones] OnSacrifice ENTER " +
                      base.Card.Info.name);

            if (base.Card == null || sacrificedCard == null)
                yield break;

            yield return Singleton<ResourcesManager>.Instance.AddBones(
                3,
                sacrificedCard.Slot);

            Debug.Log("[GALROVIA Bones] Added bones");

            yield return base.LearnAbility(0f);
        }
    }

    [HarmonyPatch(typeof(PlayableCard), "Sacrifice")]
    public static class BonesFeastSacrificePatch
    {
        /// <summary>
        /// Returns void, so the original Sacrifice always runs after this.
        /// </summary>
        public static void Prefix(PlayableCard __instance)
        {
            if (__instance == null)
                return;

            PlayableCard source =
                Singleton<BoardManager>.Instance.CurrentSacrificeDemandingCard;

            // No card demanding sacrifices means no Bones are granted.
            if (source == null)
                return;

            BonesFeastBehaviour behaviour =
                source.GetComponent<BonesFeastBehaviour>();

            if (behaviour == null)
                return;

            // Started on the source card, not awaited, so it runs alongside Sacrifice; each
            // sacrifice starts one run, so two sacrifices give 6 Bones.
            source.StartCoroutine(
                behaviour.OnSacrifice(__instance));
        }
    }

    [BepInPlugin("GALROVIA.BonesFeast", "GALROVIA Bones Feast", "1.0.0")]
    public class Plugin : BaseUnityPlugin
    {
        private void Awake()
        {
            // Runs before PatchAll, so the ability is assigned before any patched Sacrifice can
            // reach the behaviour.
            BonesFeastAPI.Init();

            var harmony = new Harmony("GALROVIA.BonesFeast");
            harmony.PatchAll();

            Logger.LogInfo("[GALROVIA] Bones Feast loaded.");
        }
    }
}
