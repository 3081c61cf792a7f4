/*
 * Registers an Inferno sigil and defines what it does in play. Init builds the AbilityInfo, writes
 * the rulebook text into a non-public field by reflection, and stores the registered ability in a
 * static field. InfernoBehaviour reads its id from that field, so Init must run before any card
 * with the sigil acts. On its owner's upkeep, the behaviour gives one Blaze stack to each living
 * card on the other side and waits for each to be processed.
 */
using BepInEx;
using InscryptionAPI.Helpers;
using InscryptionAPI.Card;
using UnityEngine;
using DiskCardGame;
using System.Collections.Generic;

namespace GALROVIA.Inferno
{
    public static class InfernoAPI
    {
        public static AbilityManager.FullAbility ability;

        public static void Init()
        {
            AbilityInfo info = ScriptableObject.CreateInstance<AbilityInfo>();
            info.name = "Inferno";
            info.rulebookName = "Inferno";
            info.metaCategories = new List<AbilityMetaCategory> { AbilityMetaCategory.Part1Rulebook };
            info.powerLevel = 4;
            info.opponentUsable = false;
            info.canStack = false;

            Texture2D icon = TextureHelper.GetImageAsTexture("GalroVia_Inferno.png", FilterMode.Point);

            // If the field is not found, the ability still registers, just without a rulebook
            // description.
            var rulebookDescField = typeof(AbilityInfo).GetField("rulebookDescription",
                System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
            if (rulebookDescField != null)
            {
                rulebookDescField.SetValue(info, "At the start of the turn, [creature] gives 1 Blaze to all opposing creatures.");
            }

            ability = AbilityManager.Add(
                "GALROVIA",
                info,
                typeof(InfernoBehaviour),
                icon
            );

            Debug.Log("Inferno registered ID=" + ability.Id);
        }
    }

    public class InfernoBehaviour : AbilityBehaviour
    {
        public static Ability AbilityID => InfernoAPI.ability.Id;
        public override Ability Ability => AbilityID;

        public override bool RespondsToUpkeep(bool playerUpkeep)
        {
            if (Card == null || Card.Dead)
                return false;
            // This fires only on the owner's upkeep: a player card (OpponentCard false) fires when
            // playerUpkeep is true, and an opponent card when it is false.
            return Card.OpponentCard != playerUpkeep;
        }

        public override System.Collections.IEnumerator OnUpkeep(bool playerUpkeep)
        {
            if (Card == null || Card.Dead)
                yield break;

            yield return PreSuccessfulTriggerSequence();

            // The trigger sequence yields, so the card may have died in the meantime.
            if (Card == null || Card.Dead)
                yield break;

            // Targets are collected before any Blaze is applied and checked again in the second
            // loop, since processing one card's stacks may kill another.
            List<PlayableCard> opposingCards = new List<PlayableCard>();
            foreach (CardSlot slot in Singleton<BoardManager>.Instance.AllSlotsCopy)
            {
                if (slot == null || slot.Card == null || slot.Card.Dead)
                    continue;

                PlayableCard target = slot.Card;
                // This skips every card on the sigil holder's own side, the holder included.
                if (target.OpponentCard == Card.OpponentCard)
                    continue;

                opposingCards.Add(target);
            }

            foreach (PlayableCard target in opposingCards)
            {
                if (target == null || target.Dead)
                    continue;

                GALROVIA.SmallSigils.SmallSigilManager.AddStacks(target,
                    GALROVIA.SmallSigils.SmallSigilType.Blaze, 1);

                // Each target's Blaze is processed fully before the next target gets its stack.
                yield return GALROVIA.SmallSigils.SmallSigilRuleManager.ProcessAndWait(target);
                yield return null;
            }

            yield return LearnAbility(0.25f);
        }
    }
}
