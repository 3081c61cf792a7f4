/*
 * Registers a player-only, non-stacking ability that deals 1 damage to the card's owner when the
 * card resolves on the board. It also adds a Harmony prefix that cancels slot attacks once the
 * damage scale is tipped far enough. Init must run before any card with the ability resolves,
 * because PenaltyBehaviour.Ability reads the static field that Init fills. The prefix works
 * without that field and depends only on LifeManager.Balance.
 */
using System.Collections;
using System.Reflection;
using DiskCardGame;
using HarmonyLib;
using InscryptionAPI.Card;
using InscryptionAPI.Helpers;
using UnityEngine;

namespace GALROVIA.Penalty
{
    public static class PenaltyAPI
    {
        /// <summary>
        /// Set by Init and null until then; PenaltyBehaviour.Ability reads its Id without a null
        /// check.
        /// </summary>
        public static AbilityManager.FullAbility ability;

        public static void Init()
        {
            AbilityInfo info = ScriptableObject.CreateInstance<AbilityInfo>();
            info.name = "Penalty";
            info.rulebookName = "Penalty";
            info.metaCategories = new System.Collections.Generic.List<AbilityMetaCategory> { AbilityMetaCategory.Part1Rulebook };
            info.powerLevel = -2;
            info.opponentUsable = false;
            info.canStack = false;

            Texture abilityTexture = TextureHelper.GetImageAsTexture("GalroVia_Penalty.png");
            Texture2D pixelTexture = TextureHelper.GetImageAsTexture("GalroVia_Penalty_px.png");
            info.pixelIcon = Sprite.Create(pixelTexture, new Rect(0, 0, pixelTexture.width, pixelTexture.height), new Vector2(0.5f, 0.5f));

            // The rulebook description is written through reflection to the non-public instance
            // field. If the field is not found, registration still goes ahead without a
            // description.
            FieldInfo descriptionField = typeof(AbilityInfo).GetField("rulebookDescription", BindingFlags.Instance | BindingFlags.NonPublic);
            if (descriptionField != null)
            {
                descriptionField.SetValue(info, "When [creature] is played, its owner takes 1 damage.");
            }

            // The plain texture goes to AbilityManager.Add, while the pixel sprite was already
            // attached to info above.
            ability = AbilityManager.Add("GALROVIA", info, typeof(PenaltyBehaviour), abilityTexture);
        }
    }

    public class PenaltyBehaviour : AbilityBehaviour
    {
        public override Ability Ability
        {
            get { return PenaltyAPI.ability.Id; }
        }

        public override bool RespondsToResolveOnBoard()
        {
            return true;
        }

        public override IEnumerator OnResolveOnBoard()
        {
            if (base.Card == null || LifeManager.Instance == null)
            {
                yield break;
            }

            // The card and the manager are checked again after this sequence, so the damage is
            // shown only if both still exist once it has finished.
            yield return InvokePreSuccessfulTriggerSequence();
            if (base.Card == null || LifeManager.Instance == null)
            {
                yield break;
            }

            // A player's card damages the player (true), and an opponent's card damages the
            // opponent's side.
            bool toPlayer = !base.Card.OpponentCard;
            yield return LifeManager.Instance.ShowDamageSequence(1, 1, toPlayer);
        }

        /// <summary>
        /// The method is looked up once by name. If it is missing, or its result is not an
        /// IEnumerator, nothing plays. Otherwise each step is yielded here, so the caller waits for
        /// the whole sequence.
        /// </summary>
        private IEnumerator InvokePreSuccessfulTriggerSequence()
        {
            if (PreSuccessfulTriggerSequenceMethod == null)
            {
                yield break;
            }

            object result = PreSuccessfulTriggerSequenceMethod.Invoke(this, null);
            IEnumerator sequence = result as IEnumerator;
            if (sequence == null)
            {
                yield break;
            }

            while (sequence.MoveNext())
            {
                yield return sequence.Current;
            }
        }

        private static readonly MethodInfo PreSuccessfulTriggerSequenceMethod =
            AccessTools.Method(typeof(AbilityBehaviour), "PreSuccessfulTriggerSequence");
    }

    [HarmonyPatch(typeof(CombatPhaseManager), "SlotAttackSequence")]
    public static class PenaltyCombatPatch
    {
        [HarmonyPrefix]
        public static bool Prefix(CardSlot slot, ref IEnumerator __result)
        {
            if (slot == null || LifeManager.Instance == null)
            {
                return true;
            }

            int balance = LifeManager.Instance.Balance;
            // Example: a balance of -5 gives 5, which is not below 5, so the attack is cancelled.
            // A balance of 4 lets the original run.
            if (Mathf.Abs(balance) < 5)
            {
                return true;
            }

            // Returning false skips the original method. The empty enumerator makes the caller's
            // yield finish at once, so this slot does not attack.
            __result = StopAttackSequence();
            return false;
        }

        private static IEnumerator StopAttackSequence()
        {
            yield break;
        }
    }
}
