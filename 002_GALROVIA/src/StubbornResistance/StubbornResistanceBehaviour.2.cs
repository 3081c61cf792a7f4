/*
 * Implements Stubborn Resistance. Whenever another living card with a slot resolves while this
 * card is alive on the board, that card becomes the puppet named by the "Puppeteer" extended
 * property (default GALROVIA_PUPPET) and is bound to this card through PuppetHelper.Bind. The
 * conversion copies the resolved card's copyable mods with zeroed stat adjustments and adds a
 * temporary mod that restores its earlier attack and health.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DiskCardGame;
using InscryptionAPI.Card;
using GALROVIA.Puppet;
using UnityEngine;
using Object = UnityEngine.Object;

namespace GALROVIA.StubbornResistance
{
    public class StubbornResistanceBehaviour : ExtendedAbilityBehaviour
    {
        private const string EXTENDED_PROPERTY = "Puppeteer";
        private const string DEFAULT_CARD = "GALROVIA_PUPPET";
        
        public override Ability Ability => StubbornResistanceAPI.ability.Id;

        /// <summary>
        /// No side or ownership check is made, so any other card that resolves into a slot
        /// qualifies.
        /// </summary>
        public override bool RespondsToOtherCardResolve(PlayableCard otherCard)
        {
            if (Card == null) return false;
            if (!Card.OnBoard) return false;
            if (Card.Dead) return false;
            if (otherCard == null) return false;
            if (otherCard == Card) return false;
            if (otherCard.Slot == null) return false;
            if (otherCard.Dead) return false;
            
            return true;
        }

        public override IEnumerator OnOtherCardResolve(PlayableCard otherCard)
        {
            // Repeats the null and Dead checks at the start of the coroutine. A failure ends it
            // before the trigger sequence plays.
            if (otherCard == null) yield break;
            if (otherCard.Dead) yield break;

            yield return PreSuccessfulTriggerSequence();

            string cardName = Card.Info.GetExtendedProperty(EXTENDED_PROPERTY);
            if (string.IsNullOrEmpty(cardName))
            {
                cardName = DEFAULT_CARD;
            }
            
            var puppetInfo = CardLoader.GetCardByName(cardName);
            if (puppetInfo == null) yield break;
            
            puppetInfo = puppetInfo.Clone() as CardInfo;
            if (puppetInfo == null) yield break;

            int savedAttack = otherCard.Attack;
            int savedHealth = otherCard.Health;

            // The puppet's own mods are cleared here, so after the transform its mod list holds
            // only the mods copied from the resolved card.
            if (puppetInfo.Mods == null)
            {
                puppetInfo.Mods = new List<CardModificationInfo>();
            }
            else
            {
                puppetInfo.Mods.Clear();
            }

            if (otherCard.Info.Mods != null)
            {
                foreach (var mod in otherCard.Info.Mods)
                {
                    if (mod == null) continue;
                    if (mod.nonCopyable) continue;
                    
                    var cloneMod = mod.Clone() as CardModificationInfo;
                    if (cloneMod == null) continue;
                    
                    cloneMod.attackAdjustment = 0;
                    cloneMod.healthAdjustment = 0;
                    puppetInfo.Mods.Add(cloneMod);
                }
            }

            yield return otherCard.TransformIntoCard(puppetInfo, null, null);
            
            otherCard.SwitchToPortrait(otherCard.Info.portraitTex);
            otherCard.RenderCard();

            int attackFix = savedAttack - otherCard.Attack;
            int healthFix = savedHealth - otherCard.Health;

            // Example: a 2/4 card turned into a 1/1 puppet gets +1 attack and +3 health, which
            // leaves it at 2/4 again.
            if (attackFix != 0 || healthFix != 0)
            {
                var fixMod = new CardModificationInfo();
                fixMod.attackAdjustment = attackFix;
                fixMod.healthAdjustment = healthFix;
                otherCard.AddTemporaryMod(fixMod);
            }

            yield return new WaitForSeconds(0.2f);

            PuppetHelper.Bind(Card, otherCard);
            
            yield return LearnAbility(0.1f);
        }
    }
}
