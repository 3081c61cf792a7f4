/*
 * Registers Osteophagia, a click-to-use ability that costs one bone, together with its
 * OsteophagiaBehaviour. Activating it on a living board card plays the trigger sequence, gives the
 * card +1 Health as a temporary modification and then plays the learn sequence. Init must run
 * first because the behaviour reads its id from the static ability field.
 */
using DiskCardGame;
using InscryptionAPI.Card;
using InscryptionAPI.Helpers;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace GALROVIA.Osteophagia
{
    //骨食

    public static class OsteophagiaAPI
    {
        public static AbilityManager.FullAbility ability;
        public static Ability OsteophagiaAbility;
        public static void Init()
        {
            AbilityInfo info = ScriptableObject.CreateInstance<AbilityInfo>();
            info.name = "Osteophagia";
            info.rulebookName = "Osteophagia";
            info.metaCategories = new List<AbilityMetaCategory>
            {
                AbilityMetaCategory.Part1Modular,
                AbilityMetaCategory.GrimoraRulebook
            };
            info.powerLevel = 1;
            info.opponentUsable = false;
            info.canStack = false;
            // activated marks this as a clicked ability, which matches the
            // ExtendedActivatedAbilityBehaviour base used below.
            info.activated = true;

            Texture tex = TextureHelper.GetImageAsTexture("GalroVia_Osteophagia.png");
            var rulebookDescField = typeof(AbilityInfo).GetField("rulebookDescription",
                System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
            if (rulebookDescField != null)
                rulebookDescField.SetValue(info, "When you click [creature], consume 1 bone and gain 1 Health.");

            ability = AbilityManager.Add("GALROVIA", info, typeof(OsteophagiaBehaviour), tex);
            OsteophagiaAbility = ability.Id;
            if (!ProgressionData.Data.learnedAbilities.Contains(ability.Id))
            {
                ProgressionData.Data.learnedAbilities.Add(ability.Id);
            }
        }
    }

    public class OsteophagiaBehaviour : ExtendedActivatedAbilityBehaviour
    {
        public override Ability Ability => OsteophagiaAPI.ability.Id;

        /// <summary>
        /// The one-bone price is declared here; Activate itself never reads or changes the bone
        /// count.
        /// </summary>
        public override int StartingBonesCost => 1;

        public override IEnumerator Activate()
        {
            // Ends without any effect if the card has died or left the board.
            if (Card == null || Card.Dead || !Card.OnBoard)
            {
                yield break;
            }
            yield return base.PreSuccessfulTriggerSequence();

            // Attack 0, health 1. Each activation adds another mod, so three uses give +3 Health.
            // As a temporary mod, the bonus is kept on this PlayableCard rather than on its
            // CardInfo.
            CardModificationInfo mod = new CardModificationInfo(0, 1);
            // 生命增加显示在牌面图标
            Card.AddTemporaryMod(mod);
            if (Card.Anim != null)
                Card.Anim.LightNegationEffect();

            yield return base.LearnAbility(0.25f);
            yield break;
        }
    }
}
