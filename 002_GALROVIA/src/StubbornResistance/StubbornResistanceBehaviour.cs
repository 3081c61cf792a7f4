/*
 * Registers the Stubborn Resistance sigil and turns each other card that resolves on the board
 * into a puppet while the holder is on the board and alive. StubbornResistanceAPI.Init stores the
 * registered ability whose Id the behaviour reads, so it must run first. OnOtherCardResolve
 * follows the same steps as the rage puppet effect but without a choice. It saves the card's
 * stats, transforms the card into the holder's puppet, restores the stats with a temporary mod and
 * healing, then binds the holder to it.
 */
using System.Collections;
using System.Collections.Generic;
using DiskCardGame;
using InscryptionAPI.Card;
using InscryptionAPI.Helpers;
using UnityEngine;
using GALROVIA.Puppet;

namespace GALROVIA.StubbornResistance
{
    public static class StubbornResistanceAPI
    {
        public static AbilityManager.FullAbility ability;

        public static void Init()
        {
            AbilityInfo info = ScriptableObject.CreateInstance<AbilityInfo>();
            info.name = "Stubborn Resistance";
            info.rulebookName = "Stubborn Resistance";
            info.metaCategories = new List<AbilityMetaCategory>
            {
                AbilityMetaCategory.Part1Rulebook
            };
            info.powerLevel = 3;
            info.opponentUsable = false;

            Texture tex = TextureHelper.GetImageAsTexture("GalroVia_Stubborn_Resistance.png", FilterMode.Point);

            // The description goes into the non-public rulebookDescription field by reflection and
            // is skipped if the field is not found.
            var field = typeof(AbilityInfo).GetField("rulebookDescription",
                System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
            if (field != null)
            {
                field.SetValue(info, "When another creature is played, [creature] turns it into a Puppet.");
            }

            ability = AbilityManager.Add("GALROVIA", info, typeof(StubbornResistanceBehaviour), tex);
        }
    }

    public class StubbornResistanceBehaviour : ExtendedAbilityBehaviour
    {
        private const string EXTENDED_PROPERTY = "Puppeteer";
        private const string DEFAULT_CARD = "GALROVIA_PUPPET";

        public override Ability Ability => StubbornResistanceAPI.ability.Id;

        /// <summary>
        /// These checks do not look at which side otherCard is on; any other card that has a slot
        /// and is not dead qualifies.
        /// </summary>
        public override bool RespondsToOtherCardResolve(PlayableCard otherCard)
        {
            if (Card == null)
                return false;

            if (!Card.OnBoard || Card.Dead)
                return false;

            if (otherCard == null || otherCard == Card)
                return false;

            if (otherCard.Slot == null || otherCard.Dead)
                return false;

            return true;
        }

        public override IEnumerator OnOtherCardResolve(PlayableCard otherCard)
        {
            if (Card == null)
                yield break;

            if (otherCard == null || otherCard.Dead)
                yield break;

            yield return PreSuccessfulTriggerSequence();

            int savedAttack = otherCard.Attack;
            int savedHealth = otherCard.Health;
            int savedMaxHealth = otherCard.MaxHealth;

            // The puppet is named by the holder's Puppeteer extended property and falls back to
            // GALROVIA_PUPPET.
            string cardName = Card.Info.GetExtendedProperty(EXTENDED_PROPERTY);
            if (string.IsNullOrEmpty(cardName))
            {
                cardName = DEFAULT_CARD;
            }

            CardInfo puppetInfo = CardLoader.GetCardByName(cardName);
            if (puppetInfo == null)
                yield break;

            puppetInfo = puppetInfo.Clone() as CardInfo;
            if (puppetInfo == null)
                yield break;

            if (puppetInfo.Mods == null)
            {
                puppetInfo.Mods = new List<CardModificationInfo>();
            }

            // Non-null, copyable mods of the played card are cloned onto the puppet with their
            // stat adjustments zeroed, so the fix mod below alone brings the stats back to the
            // saved values.
            if (otherCard.Info.Mods != null)
            {
                foreach (CardModificationInfo sourceMod in otherCard.Info.Mods)
                {
                    if (sourceMod == null)
                        continue;

                    if (sourceMod.nonCopyable)
                        continue;

                    CardModificationInfo clone = sourceMod.Clone() as CardModificationInfo;
                    if (clone == null)
                        continue;

                    clone.attackAdjustment = 0;
                    clone.healthAdjustment = 0;

                    puppetInfo.Mods.Add(clone);
                }
            }

            yield return otherCard.TransformIntoCard(puppetInfo);

            otherCard.SwitchToPortrait(otherCard.Info.portraitTex);
            otherCard.RenderCard();

            // Example: a card played at 2 attack and 3 max health that shows 1 and 1 after
            // transforming gets a temporary mod of +1 attack and +2 health.
            int attackFix = savedAttack - otherCard.Attack;
            int maxHealthFix = savedMaxHealth - otherCard.MaxHealth;

            if (attackFix != 0 || maxHealthFix != 0)
            {
                CardModificationInfo fix = new CardModificationInfo();
                fix.attackAdjustment = attackFix;
                fix.healthAdjustment = maxHealthFix;
                otherCard.AddTemporaryMod(fix);
            }

            // Current health is brought back to the saved value by passing the difference to
            // HealDamage.
            int currentHealthFix = savedHealth - otherCard.Health;
            if (currentHealthFix != 0)
            {
                otherCard.HealDamage(currentHealthFix);
            }

            yield return new WaitForSeconds(0.2f);

            PuppetHelper.Bind(Card, otherCard);

            yield return LearnAbility(0.1f);
        }
    }
}
