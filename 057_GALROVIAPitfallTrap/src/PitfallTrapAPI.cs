/*
 * Defines the Pitfall Trap ability and the behaviour that carries it out. Init builds an
 * AbilityInfo, loads its icons, sets the rulebook text and registers it, storing the result in a
 * static field. The behaviour and the damage patch both read that field's Id, so Init must run
 * before either is used. The damage patch runs TriggerPitfall, which kills the attacker and buffs
 * the card.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using BepInEx;
using DiskCardGame;
using HarmonyLib;
using InscryptionAPI.Card;
using InscryptionAPI.Helpers;
using UnityEngine;

namespace GALROVIA.PitfallTrap
{
    public static class PitfallTrapAPI
    {
        /// <summary>
        /// Null until Init runs, so reading Id before then throws.
        /// </summary>
        public static AbilityManager.FullAbility ability;

        public static void Init()
        {
            AbilityInfo info = ScriptableObject.CreateInstance<AbilityInfo>();
            info.name = "Pitfall Trap";
            info.rulebookName = "Pitfall Trap";
            info.metaCategories = new List<AbilityMetaCategory>
            {
                AbilityMetaCategory.Part1Rulebook,
                AbilityMetaCategory.Part3Rulebook
            };
            info.powerLevel = 2;
            info.opponentUsable = true;
            info.canStack = false;

            Texture icon = TextureHelper.GetImageAsTexture(
                "GalroVia_Pitfall_Trap.png",
                FilterMode.Point
            );

            Texture2D pixelIconTexture = TextureHelper.GetImageAsTexture(
                "GalroVia_Pitfall_Trap_px.png",
                FilterMode.Point
            );
            // If the pixel image is missing, pixelIcon is left unset instead of failing; the
            // sprite covers the whole texture with a centred pivot.
            if (pixelIconTexture != null)
            {
                info.pixelIcon = Sprite.Create(
                    pixelIconTexture,
                    new Rect(0, 0, pixelIconTexture.width, pixelIconTexture.height),
                    new Vector2(0.5f, 0.5f)
                );
            }

            // The description is a non-public instance field, so it is written by reflection; if
            // the field is not found, the text is left unset.
            FieldInfo descField = typeof(AbilityInfo).GetField(
                "rulebookDescription",
                BindingFlags.Instance | BindingFlags.NonPublic
            );
            if (descField != null)
            {
                descField.SetValue(
                    info,
                    "When [creature] is attacked by an Insect, it takes no damage and kills the attacker. It gains 1 Power and 1 Health."
                );
            }

            // Registers the ability under the "GALROVIA" prefix, with PitfallTrapBehaviour as the
            // component attached to cards that have it.
            ability = AbilityManager.Add(
                "GALROVIA",
                info,
                typeof(PitfallTrapBehaviour),
                icon
            );
        }
    }

    public class PitfallTrapBehaviour : AbilityBehaviour
    {
        public override Ability Ability
        {
            get { return PitfallTrapAPI.ability.Id; }
        }

        public System.Collections.IEnumerator TriggerPitfall(PlayableCard attacker)
        {
            if (Card == null || Card.Dead || attacker == null || attacker.Dead)
                yield break;

            yield return base.PreSuccessfulTriggerSequence();

            // Checked again because the trigger sequence yields, and either card may die while it
            // plays.
            if (Card == null || Card.Dead || attacker == null || attacker.Dead)
                yield break;

            yield return attacker.Die(false, Card);

            CardModificationInfo bonus = new CardModificationInfo();
            bonus.attackAdjustment = 1;
            bonus.healthAdjustment = 1;
            // A new GUID for each trigger gives each bonus its own singleton id, so triggers
            // stack: two Insect attacks give +2 Power and +2 Health.
            bonus.singletonId = "GALROVIA_PitfallTrap_Bonus_" + Guid.NewGuid().ToString();

            Card.AddTemporaryMod(bonus);
            Card.OnStatsChanged();
            Card.RenderCard();
            Card.UpdateFaceUpOnBoardEffects();
        }
    }
}
