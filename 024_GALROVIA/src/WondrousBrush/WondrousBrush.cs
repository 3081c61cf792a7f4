/*
 * Registers Wondrous Brush. Whenever another card dies with this card credited as killer, the
 * behaviour counts the victim's sigils and gives this card a temporary mod with that many points
 * of both Power and Health. The count is the victim's base ability entries plus the ability
 * entries in its temporary mods.
 */
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using InscryptionAPI.Card;
using InscryptionAPI.Helpers;
using DiskCardGame;
using UnityEngine;

namespace GALROVIA.WondrousBrush
{
    public static class WondrousBrushAPI
    {
        public static AbilityManager.FullAbility ability;

        public static void Init()
        {
            AbilityInfo info = ScriptableObject.CreateInstance<AbilityInfo>();
            info.name = "Wondrous Brush";
            info.rulebookName = "Wondrous Brush";
            info.metaCategories = new List<AbilityMetaCategory> { AbilityMetaCategory.Part1Rulebook };
            info.powerLevel = 5;
            info.opponentUsable = false;
            info.canStack = false;

            Texture icon = TextureHelper.GetImageAsTexture("GalroVia_WondrousBrush.png");
            FieldInfo fi = typeof(AbilityInfo).GetField("rulebookDescription", BindingFlags.NonPublic | BindingFlags.Instance);
            if (fi != null)
                fi.SetValue(info, "When [creature] kills another creature, it gains Power and Health equal to the number of sigils that creature had.");

            ability = AbilityManager.Add("GALROVIA", info, typeof(WondrousBrushBehaviour), icon);
        }
    }

    public class WondrousBrushBehaviour : ExtendedAbilityBehaviour
    {
        public override Ability Ability => WondrousBrushAPI.ability.Id;

        /// <summary>
        /// Responds to any death credited to this card, whatever the victim's side and whether or
        /// not it happened in combat.
        /// </summary>
        public override bool RespondsToOtherCardDie(PlayableCard card, CardSlot deathSlot, bool fromCombat, PlayableCard killer)
        {
            if (Card != null && !Card.Dead && Card.OnBoard && killer == Card)
            {
                return true;
            }
            return false;
        }

        public override IEnumerator OnOtherCardDie(PlayableCard card, CardSlot deathSlot, bool fromCombat, PlayableCard killer)
        {
            if (card == null)
                yield break;

            yield return PreSuccessfulTriggerSequence();

            // Example: a victim with two base sigils and one from a temporary mod gives a count of
            // 3, so this card gains +3/+3. A victim with no sigils adds nothing, but the ability
            // is still marked learned.
            int count = GetSigilCount(card);
            if (count > 0)
            {
                CardModificationInfo mod = new CardModificationInfo();
                mod.attackAdjustment = count;
                mod.healthAdjustment = count;
                Card.AddTemporaryMod(mod);
                Card.RenderCard();
                Card.Anim.LightNegationEffect();
            }

            yield return LearnAbility(0.25f);
        }

        /// <summary>
        /// Counts list entries, not distinct sigils, so an ability present both in the base info
        /// and in a mod counts twice. Null lists and null mods add zero.
        /// </summary>
        private int GetSigilCount(PlayableCard card)
        {
            int count = 0;

            if (card.Info != null && card.Info.Abilities != null)
                count += card.Info.Abilities.Count;

            if (card.TemporaryMods != null)
            {
                foreach (CardModificationInfo mod in card.TemporaryMods)
                {
                    if (mod != null && mod.abilities != null)
                        count += mod.abilities.Count;
                }
            }

            return count;
        }
    }
}
