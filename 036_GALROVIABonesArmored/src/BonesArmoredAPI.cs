/*
 * Adds an Inscryption card ability that lets a card pay bones instead of losing health. When the
 * plugin loads, Init builds and registers the ability, then copies its assigned Id into the
 * behaviour class. After that, Harmony patches PlayableCard.TakeDamage. The prefix checks whether
 * the card has the ability and the player holds twice the damage in bones. If so, it replaces the
 * normal damage sequence with one that plays the trigger, spends the bones, refreshes the card and
 * fires TakeDamage triggers; otherwise the original method runs.
 */
using BepInEx;
using HarmonyLib;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using DiskCardGame;
using InscryptionAPI.Helpers;
using Ability = DiskCardGame.Ability;

namespace GALROVIA.BonesArmored
{
    /// <summary>
    /// Builds the ability info and registers it with its icon under the "GALROVIA" prefix.
    /// </summary>
    public static class BonesArmoredAPI
    {
        /// <summary>
        /// Holds the registration result; the patch reads its Id on every damage call, so it stays
        /// null until Init has run.
        /// </summary>
        public static InscryptionAPI.Card.AbilityManager.FullAbility ability;

        public static void Init()
        {
            var info = ScriptableObject.CreateInstance<AbilityInfo>();
            info.name = "Bones Armored";
            info.rulebookName = "Bones Armored";
            info.metaCategories = new List<AbilityMetaCategory> { AbilityMetaCategory.Part1Rulebook };
            info.powerLevel = 5;
            info.opponentUsable = false;
            info.canStack = false;

            var tex = TextureHelper.GetImageAsTexture("GalroVia_Bones_Armored.png", FilterMode.Point);

            // The description is written through reflection to the non-public instance field; if
            // that field is not found, the description is silently left unset.
            var rbField = typeof(AbilityInfo).GetField(
                "rulebookDescription",
                BindingFlags.NonPublic | BindingFlags.Instance
            );
            if (rbField != null)
            {
                rbField.SetValue(
                    info,
                    "When [creature] takes damage, if bones are available, it consumes them to prevent that damage."
                );
            }

            ability = InscryptionAPI.Card.AbilityManager.Add(
                "GALROVIA",
                info,
                typeof(BonesArmoredBehaviour),
                tex
            );
            // Copies the Id assigned by the manager so the behaviour's Ability property reports
            // the registered ability.
            BonesArmoredBehaviour.ability = ability.Id;
        }
    }

    public class BonesArmoredBehaviour : AbilityBehaviour
    {
        public static Ability ability;

        public override Ability Ability
        {
            get { return ability; }
        }

        /// <summary>
        /// Responds to any hit on a living, on-board card that has a non-null source; the bone
        /// payment itself is handled by the Harmony patch.
        /// </summary>
        public override bool RespondsToTakeDamage(PlayableCard source)
        {
            if (base.Card == null) return false;
            if (base.Card.Dead) return false;
            if (!base.Card.OnBoard) return false;
            if (source == null) return false;
            return true;
        }

        public override IEnumerator OnTakeDamage(PlayableCard source)
        {
            yield return base.PreSuccessfulTriggerSequence();
        }
    }

    [HarmonyPatch(typeof(PlayableCard), "TakeDamage")]
    public static class BonesArmoredPatch
    {
        private static readonly MethodInfo PreSuccessfulTriggerSequenceMethod =
            AccessTools.Method(typeof(AbilityBehaviour), "PreSuccessfulTriggerSequence");

        [HarmonyPrefix]
        public static bool Prefix(PlayableCard __instance, int damage, PlayableCard attacker, ref IEnumerator __result)
        {
            if (__instance == null) return true;
            if (!__instance.HasAbility(BonesArmoredAPI.ability.Id)) return true;
            if (__instance.Dead) return true;
            if (damage <= 0) return true;

            // Costs two bones per point of damage; for example, a 3-damage hit needs 6 bones, and
            // with only 5 bones the prefix returns true so the card takes damage normally.
            int neededBones = damage * 2;
            if (ResourcesManager.Instance.PlayerBones < neededBones) return true;

            // Returning false skips the original TakeDamage, so health is never lowered; the game
            // runs this substitute coroutine through __result instead.
            __result = BonesArmoredTakeDamageSequence(__instance, damage, attacker, neededBones);
            return false;
        }

        private static IEnumerator BonesArmoredTakeDamageSequence(
            PlayableCard card,
            int damage,
            PlayableCard attacker,
            int requiredBones)
        {
            if (card == null || card.Dead) yield break;

            var behaviour = card.GetComponent<BonesArmoredBehaviour>();
            if (behaviour != null && PreSuccessfulTriggerSequenceMethod != null)
            {
                // The trigger sequence is called through reflection, and its enumerator is stepped
                // by hand so each yielded value passes through to the caller.
                object seqObj = PreSuccessfulTriggerSequenceMethod.Invoke(behaviour, null);
                if (seqObj is IEnumerator seq)
                {
                    while (seq.MoveNext())
                        yield return seq.Current;
                }
            }

            // The checks are repeated because the card or the bone count may have changed while
            // the trigger sequence ran; if bones now fall short, the coroutine ends with no damage
            // and no spend.
            if (card == null || card.Dead) yield break;
            if (ResourcesManager.Instance.PlayerBones < requiredBones) yield break;

            yield return ResourcesManager.Instance.SpendBones(requiredBones);

            // The hit animation plays only while health is positive.
            if (card.Health > 0)
                card.Anim.PlayHitAnimation();

            card.OnStatsChanged();
            card.RenderCard();
            card.UpdateFaceUpOnBoardEffects();

            // Other abilities on the card still get the TakeDamage trigger with the attacker, even
            // though no damage was applied.
            if (card.TriggerHandler != null &&
                card.TriggerHandler.RespondsToTrigger(Trigger.TakeDamage, attacker))
            {
                yield return card.TriggerHandler.OnTrigger(Trigger.TakeDamage, attacker);
            }
        }
    }

    [BepInPlugin(PluginGuid, PluginName, PluginVersion)]
    public class Plugin : BaseUnityPlugin
    {
        public const string PluginGuid = "GALROVIA.BonesArmored";
        public const string PluginName = "GALROVIA Bones Armored";
        public const string PluginVersion = "1.0.0";

        internal static BepInEx.Logging.ManualLogSource Log;

        private void Awake()
        {
            Log = Logger;
            Log.LogInfo($"[GALROVIA Bones Armored] Plugin loaded.");

            // Registration comes before patching so that BonesArmoredAPI.ability is set before any
            // patched TakeDamage call reads it.
            BonesArmoredAPI.Init();
            Log.LogInfo($"[GALROVIA Bones Armored] Bones Armored registered.");

            var harmony = new Harmony(PluginGuid);
            // PatchAll applies every Harmony-attributed class in this assembly, here
            // BonesArmoredPatch.
            harmony.PatchAll();
            Log.LogInfo($"[GALROVIA Bones Armored] Harmony patches applied.");

            Log.LogInfo($"[GALROVIA Bones Armored] Loaded successfully.");
        }
    }
}
