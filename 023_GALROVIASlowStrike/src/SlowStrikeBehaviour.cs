/*
 * Applies the sigil's effect. When the carrying card deals positive damage to a card, it plays the
 * trigger animation, gives the target two Slow stacks through SmallSigilManager, and pauses
 * briefly.
 */
using BepInEx;
using InscryptionAPI.Helpers;
using GALROVIA.SmallSigils;
using UnityEngine;
using BepInEx.Logging;
using HarmonyLib;
using InscryptionAPI.Guid;
using InscryptionAPI.Ascension;
using System.Collections;
using System.Collections.Generic;
using InscryptionAPI.Triggers;
using InscryptionAPI.Sound;
using InscryptionAPI.Card;
using InscryptionAPI.Slots;
using InscryptionAPI.Encounters;
using DiskCardGame;

namespace GALROVIA.SlowStrike
{
    public class SlowStrikeBehaviour : AbilityBehaviour
    {
        /// <summary>
        /// This reads the static filled by SlowStrikeAPI.Init, so it fails if registration has not
        /// run.
        /// </summary>
        public override Ability Ability => SlowStrikeAPI.ability.Id;

        public override bool RespondsToDealDamage(int amount, PlayableCard target)
        {
            if (Card == null) return false;
            // Zero or negative damage never triggers, so a hit that deals nothing adds no Slow.
            if (amount <= 0) return false;
            if (target == null) return false;
            return true;
        }

        public override IEnumerator OnDealDamage(int amount, PlayableCard target)
        {
            yield return PreSuccessfulTriggerSequence();

            // These are checked again after the animation yields, since state can change
            // meanwhile; a dead target gets no stacks.
            if (Card == null || target == null) yield break;
            if (target.Dead) yield break;

            GALROVIA.SmallSigils.SmallSigilManager.AddStacks(target, SmallSigilType.Slow, 2);

            yield return new WaitForSeconds(0.15f);
        }
    }
}
