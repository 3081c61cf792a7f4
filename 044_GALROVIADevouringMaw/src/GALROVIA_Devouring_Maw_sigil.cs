/*
 * Gives a card a sigil that absorbs the cards it kills, and holds the plugin entry point. When
 * another card dies, RespondsToOtherCardDie accepts the death only if this living card is the
 * killer. OnOtherCardDie then records the victim's attack, base health and non-negative sigils,
 * taken from both its info and its mods. It runs the trigger sequence and applies those values to
 * this card as one temporary mod with a transform animation. Plugin.Awake applies Harmony patches
 * and then calls Init, which sets up the Ability id this class returns.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DiskCardGame;
using InscryptionAPI.Card;
using UnityEngine;
using System.Collections;
using BepInEx;
using HarmonyLib;
using InscryptionAPI.Helpers.Extensions;
using System.Runtime.CompilerServices;

namespace GALROVIA.DevouringMaw
{
    public class DevouringMawBehaviour : AbilityBehaviour
    {
        public override Ability Ability => DevouringMawAPI.ability.Id;

        public override bool RespondsToOtherCardDie(PlayableCard card, CardSlot deathSlot, bool fromCombat, PlayableCard killer)
        {
            if (Card == null || Card.Dead)
                return false;

            if (card == null)
                return false;

            // Check if this creature was the killer
            return killer == Card;
        }

        /// <summary>
        /// Ability.None counts as negative, so it is filtered out. A sigil with no info counts as
        /// not negative and is kept. Otherwise a sigil is negative only when its powerLevel is
        /// below zero.
        /// </summary>
        private bool IsNegativeAbility(Ability ability)
        {
            if (ability == Ability.None)
                return true;
        
            var abilityInfo = AbilitiesUtil.GetInfo(ability);
            if (abilityInfo == null)
                return false;
        
            return abilityInfo.powerLevel < 0;
        }

        public override IEnumerator OnOtherCardDie(PlayableCard card, CardSlot deathSlot, bool fromCombat, PlayableCard killer)
        {
            if (Card == null || Card.Dead)
                yield break;

            if (card == null)
                yield break;

            // Double check that we're the killer
            if (killer != Card)
                yield break;

            // Attack is the victim's current attack, but health comes from its info, the base
            // value. A victim with 3 base health that is killed at 0 still gives +3.
            int killedAttack = card.Attack;
            int killedHealth = card.Info.Health;

            // The Contains check keeps a sigil once, even if it appears in both the base abilities
            // and a mod.
            List<Ability> killedAbilities = new List<Ability>();
            if (card.Info.Abilities != null)
            {
                foreach (var ability in card.Info.Abilities)
                {
                    if (ability != Ability.None && !IsNegativeAbility(ability) && !killedAbilities.Contains(ability))
                        killedAbilities.Add(ability);
                }
            }
            if (card.Info.Mods != null)
            {
                foreach (var killedMod in card.Info.Mods)
                {
                    if (killedMod?.abilities == null) 
                        continue;
            
                    foreach (var ability in killedMod.abilities)
                    {
                        if (ability != Ability.None && !IsNegativeAbility(ability) && !killedAbilities.Contains(ability))
                            killedAbilities.Add(ability);
                    }
                }
            }

            yield return PreSuccessfulTriggerSequence();

            // The trigger sequence yields, and this card may die during it, so the check runs
            // again before anything is applied.
            if (Card == null || Card.Dead)
                yield break;

            // Killing a 2/3 card that has one kept sigil gives this card +2 attack, +3 health and
            // that sigil.
            var mod = new CardModificationInfo();
            mod.attackAdjustment = killedAttack;
            mod.healthAdjustment = killedHealth;

            foreach (var ability in killedAbilities)
            {
                mod.abilities.Add(ability);
            }

            yield return PlayDevouringAnimation(mod);

            if (Card == null || Card.Dead)
                yield break;

            // Marks the ability as learned after the absorption has been shown.
            yield return LearnAbility(0.5f);
        }

        private IEnumerator PlayDevouringAnimation(CardModificationInfo mod)
        {
            if (Card == null)
                yield break;
    
            // The animation starts before the mod is added. RenderCard then redraws the card with
            // the new stats and sigils.
            Card.Anim.PlayTransformAnimation();
            Card.AddTemporaryMod(mod);
            Card.RenderCard();
            
            yield return new WaitForSeconds(0.5f);
        }
    }

    [BepInPlugin(GUID, NAME, VERSION)]
    public class Plugin : BaseUnityPlugin
    {
        public const string GUID    = "GALROVIA.DevouringMaw";
        public const string NAME    = "GALROVIA DevouringMaw";
        public const string VERSION = "1.0.0";

        private void Awake()
        {
            var harmony = new Harmony(GUID);
            // PatchAll applies every Harmony patch in this assembly before the ability is
            // registered.
            harmony.PatchAll();
            DevouringMawAPI.Init();
        }
    }
}
