/*
 * Registers a card ability called Retribution with the Inscryption API, and hooks combat so that
 * cards with it weaken attackers. On load, the plugin builds the ability's info and icons, stores
 * the returned ability handle in a static field, and only then applies the Harmony patches. The
 * patch wraps each slot-versus-slot attack coroutine. After the attack has fully played out, it
 * checks whether this phase's damage total grew. If it did, every Retribution card on the side
 * that owns the opposing slot runs its trigger against the attacking card in turn.
 */
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

using BepInEx;
using HarmonyLib;
using UnityEngine;

using GALROVIA.Dialogue;

using DiskCardGame;
using InscryptionAPI.Card;
using InscryptionAPI.Helpers;

namespace GALROVIA.Retribution
{
    [BepInPlugin("GALROVIA.Retribution", "GALROVIA Retribution", "1.0.0")]

    public class Plugin : BaseUnityPlugin
    {
        /// <summary>
        /// Init must run before PatchAll, because the patch and the behaviour both read
        /// RetributionAPI.ability.Id, which stays unset until Init assigns it.
        /// </summary>
        private void Awake()
        {
            RetributionAPI.Init();

            Harmony harmony = new Harmony("GALROVIA.Retribution");
            harmony.PatchAll();

            Debug.Log("GALROVIA Retribution Loaded");
        }
    }


    public static class RetributionAPI
    {
        /// <summary>
        /// Set once by Init, and shared by the behaviour's Ability property and by the patch's
        /// HasAbility check.
        /// </summary>
        public static AbilityManager.FullAbility ability;


        public static void Init()
        {
            AbilityInfo info = ScriptableObject.CreateInstance<AbilityInfo>();

            info.name = "Retribution";
            info.rulebookName = "Retribution";
            info.metaCategories = new List<AbilityMetaCategory>() { AbilityMetaCategory.Part1Rulebook };
            info.powerLevel = 3;
            info.opponentUsable = false;

            Texture texture = TextureHelper.GetImageAsTexture("GalroVia_Retribution.png");

            Texture2D pixelTexture = TextureHelper.GetImageAsTexture("GalroVia_Retribution_px.png");

            info.pixelIcon = Sprite.Create(
                pixelTexture,
                new Rect(0, 0, pixelTexture.width, pixelTexture.height),
                new Vector2(0.5f, 0.5f)
            );

            // The rulebook description is written through reflection to a non-public instance
            // field. If that field is not found, the description is silently left empty.
            FieldInfo desc = typeof(AbilityInfo).GetField(
                "rulebookDescription",
                BindingFlags.Instance | BindingFlags.NonPublic
            );
            if (desc != null)
            {
                desc.SetValue(info, "When an enemy creature attacks the player, [creature] causes it to lose Power.");
            }

            ability = AbilityManager.Add(
                "GALROVIA",
                info,
                typeof(RetributionBehaviour),
                texture
            );

            Debug.Log("Retribution registered ID=" + ability.Id);
        }
    }


    public class RetributionBehaviour : AbilityBehaviour
    {
        public override Ability Ability => RetributionAPI.ability.Id;

        /// <summary>
        /// Each call subtracts 1 attack from the attacker through a temporary mod, so triggers
        /// stack. For example, an attacker with 3 power facing two Retribution cards ends at 1.
        /// </summary>
        public IEnumerator Trigger(PlayableCard attacker)
        {
            if (attacker == null)
            {
                yield break;
            }

            yield return PreSuccessfulTriggerSequence();

            yield return new WaitForSeconds(0.4f);

            // The animation is skipped if either card has no slot, but the debuff below is still
            // applied.
            if (Card != null && Card.Slot != null && attacker.Slot != null)
            {
                Card.Anim.PlayAttackAnimation(Card.IsFlyingAttackingReach(), attacker.Slot, null);

                yield return new WaitForSeconds(0f);

                attacker.Anim.PlayHitAnimation();

                yield return new WaitForSeconds(0.2f);
            }

            CardModificationInfo debuff = new CardModificationInfo();
            debuff.attackAdjustment = -1;

            attacker.AddTemporaryMod(debuff);
            attacker.RenderCard();

            yield return SigilDialogueAPI.ShowFirstTime(
                "Retribution",
                "It makes all who commit violence pay the price."
            );
        }
    }


    [HarmonyPatch(typeof(CombatPhaseManager), "SlotAttackSlot")]
    public static class RetributionPatch
    {
        /// <summary>
        /// Harmony hands over the original coroutine as result, and this iterator replaces it.
        /// Draining result first keeps the whole original attack in place before any retaliation
        /// happens.
        /// </summary>
        public static IEnumerator Postfix(
            IEnumerator result,
            CardSlot attackingSlot,
            CardSlot opposingSlot)
        {
            // This is snapshotted before the attack runs. A later increase, such as from 4 to 6,
            // means this attack dealt damage. No increase means nothing triggers.
            int oldDamage = CombatPhaseManager.Instance.DamageDealtThisPhase;

            while (result.MoveNext())
            {
                yield return result.Current;
            }

            if (attackingSlot == null || opposingSlot == null)
            {
                yield break;
            }

            // If the attacking slot has emptied by the end of the attack, there is no card left to
            // debuff.
            if (attackingSlot.Card == null)
            {
                yield break;
            }

            PlayableCard attacker = attackingSlot.Card;

            int newDamage = CombatPhaseManager.Instance.DamageDealtThisPhase;

            if (newDamage <= oldDamage)
            {
                yield break;
            }

            List<CardSlot> targetSlots;

            // The defending side is chosen by who owns opposingSlot, so Retribution cards on
            // either side can respond.
            if (opposingSlot.IsPlayerSlot)
            {
                targetSlots = BoardManager.Instance.PlayerSlotsCopy;
            }
            else
            {
                targetSlots = BoardManager.Instance.OpponentSlotsCopy;
            }

            foreach (CardSlot slot in targetSlots)
            {
                if (slot == null || slot.Card == null)
                {
                    continue;
                }

                if (!slot.Card.HasAbility(RetributionAPI.ability.Id))
                {
                    continue;
                }

                // Having the ability is not enough. The card also needs the attached behaviour
                // component, or it is skipped.
                RetributionBehaviour behaviour =
                    slot.Card.GetComponent<RetributionBehaviour>();

                if (behaviour == null)
                {
                    continue;
                }

                yield return new WaitForSeconds(0.2f);

                yield return behaviour.Trigger(attacker);
            }
        }
    }
}
