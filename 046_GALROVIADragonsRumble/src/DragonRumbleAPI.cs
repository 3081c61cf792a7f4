/*
 * Registers the Dragon's Rumble sigil and supplies the damage step it uses on death. Init builds
 * the AbilityInfo, registers it against DragonRumbleBehaviour and keeps the result in a static
 * field. The behaviour and the damage patch both read the ability Id from that field, so Init has
 * to run first.
 */
using System.Collections;
using InscryptionAPI.Helpers;
using InscryptionAPI.Card;
using System.Reflection;
using System.Collections.Generic;
using DiskCardGame;
using UnityEngine;

namespace GALROVIA.DragonsRumble
{
    public class DragonRumbleAPI
    {
        /// <summary>
        /// Stays unset until Init runs.
        /// </summary>
        public static AbilityManager.FullAbility ability;

        public static void Init()
        {

            AbilityInfo info = ScriptableObject.CreateInstance<AbilityInfo>();
            info.name = "DragonsRumble";
            info.rulebookName = "Dragon's Rumble";
            info.powerLevel = 4;

            Texture2D texture = TextureHelper.GetImageAsTexture("DalriRias_Rumble.png", FilterMode.Point);

            ability = AbilityManager.Add(
                "GALROVIA",
                info,
                typeof(DragonRumbleBehaviour),
                texture
            );

            // This is set on the same info object that was passed to Add.
            info.metaCategories = new List<AbilityMetaCategory>
            {
                AbilityMetaCategory.Part1Rulebook
            };

            // The description is written through reflection on a non-public field. If the lookup
            // finds nothing, the sigil simply has no rulebook text.
            var rulebookDescField = typeof(AbilityInfo)
                .GetField("rulebookDescription",
                BindingFlags.NonPublic | BindingFlags.Instance);

            if (rulebookDescField != null)
            {

                rulebookDescField.SetValue(info,
                    "When [creature] dies, it deals 1 damage to a random enemy, increasing each time it takes damage.");
            }
        }

        /// <summary>
        /// Picks one living opponent card at random and deals it 1 damage credited to source. With
        /// no living opponents it does nothing. The integer Range excludes its upper bound, so with
        /// 3 valid slots the index is 0, 1 or 2.
        /// </summary>
        public static IEnumerator DealDamage(PlayableCard source)
        {
            List<CardSlot> validSlots = new List<CardSlot>();

            foreach (CardSlot slot in BoardManager.Instance.OpponentSlotsCopy)
            {
                if (slot.Card != null && !slot.Card.Dead)
                    validSlots.Add(slot);
            }

            if (validSlots.Count == 0)
                yield break;

            CardSlot targetSlot = validSlots[UnityEngine.Random.Range(0, validSlots.Count)];


            PlayableCard targetCard = targetSlot.Card;

            if (targetCard == null || targetCard.Dead)
                yield break;

            yield return targetCard.TakeDamage(1, source);
        }
    }
}
