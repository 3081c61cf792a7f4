/*
 * Registers the Arbiter ability and supplies the damage routine that its behaviour calls on each
 * hit. Init builds the AbilityInfo, registers it with ArbiterBehaviour, then sets the rulebook
 * category and the private description on that same info object. DealDamage gathers the living
 * opposing cards, picks one with a seed taken from the save file, deals 1 damage and reports
 * through a callback whether that card died. GetNextRandomSeed bumps the stored seed each time a
 * pick is made.
 */
using HarmonyLib;
using InscryptionAPI.Card;
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using DiskCardGame;
using InscryptionAPI;
using InscryptionAPI.Helpers;

namespace GALROVIA.Arbiter
{
    public class ArbiterAPI
    {
        /// <summary>
        /// Set by Init; ArbiterBehaviour reads ability.Id for its Ability property, so Init must
        /// run before the behaviour is used.
        /// </summary>
        public static AbilityManager.FullAbility ability;

        public static void Init()
        {
            var rawAbilityInfo = ScriptableObject.CreateInstance<AbilityInfo>();
            rawAbilityInfo.name = "Arbiter";
            rawAbilityInfo.rulebookName = "Arbiter";
            rawAbilityInfo.powerLevel = 4;
            rawAbilityInfo.opponentUsable = false;
            rawAbilityInfo.canStack = false;
            var abilityIcon = TextureHelper.GetImageAsTexture("GalroVia_Arbiter.png");
            ability = AbilityManager.Add(
                "GALROVIA",
                rawAbilityInfo,
                typeof(ArbiterBehaviour),
                abilityIcon
            );
            rawAbilityInfo.metaCategories = new List<AbilityMetaCategory> { AbilityMetaCategory.Part1Rulebook };
            var rulebookDescField = typeof(AbilityInfo).GetField("rulebookDescription", BindingFlags.NonPublic | BindingFlags.Instance);
            if (rulebookDescField != null)
            {
                rulebookDescField.SetValue(rawAbilityInfo, "At the start of the turn, [creature] deals 1 damage to a random enemy. If it does not kill, the next trigger repeats one additional time.");
            }
        }

        // Returns a random seed for gameplay randomization, advancing the seed
        private static int GetNextRandomSeed()
        {
            SaveFile saveFile = SaveManager.SaveFile;
            // With no save file loaded the seed is 0.
            if (saveFile == null) return 0;
            int seed = saveFile.GetCurrentRandomSeed();
            // The private "randomSeed" field is read and raised by one through AccessTools; if the
            // field is not found, the stored value is left as it was.
            var field = AccessTools.Field(typeof(SaveFile), "randomSeed");
            if (field != null)
            {
                int current = (int)field.GetValue(saveFile);
                field.SetValue(saveFile, current + 1); // Advance for next use
            }
            return seed;
        }

        // Helper to deal 1 damage to a random opposing non-empty slot
        public static System.Collections.IEnumerator DealDamage(PlayableCard source, System.Action<bool> killedCallback)
        {
            var validSlots = new List<CardSlot>();
            var bm = Singleton<BoardManager>.Instance;
            if (bm == null)
            {
                killedCallback?.Invoke(false);
                yield break;
            }
            // Only occupied opponent slots holding a card that is not dead qualify.
            foreach (var slot in bm.OpponentSlotsCopy)
            {
                if (slot != null && slot.Card != null && !slot.Card.Dead)
                    validSlots.Add(slot);
            }
            // Each early exit reports false, so a non-null callback is invoked exactly once per
            // call on every path.
            if (validSlots.Count == 0)
            {
                killedCallback?.Invoke(false);
                yield break;
            }
            // Advance seed deterministically for each selection
            int seed = GetNextRandomSeed();
            // With three qualifying cards, the seed chooses one of validSlots[0], [1] or [2].
            int index = SeededRandom.Range(0, validSlots.Count, seed);
            var target = validSlots[index];
            var card = target.Card;
            if (card == null || card.Dead)
            {
                killedCallback?.Invoke(false);
                yield break;
            }
            yield return card.TakeDamage(1, source);
            // Dead is read only after TakeDamage has finished, so the callback receives true only
            // when this 1 damage left the target dead.
            killedCallback?.Invoke(card.Dead);
        }
    }
}
