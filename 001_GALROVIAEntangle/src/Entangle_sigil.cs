/*
 * Registers a card ability named Entangle through the Inscryption API and gives it its death
 * behaviour. Plugin.Awake calls EntangleAPI.Init, which builds the AbilityInfo and keeps the
 * registered result in a static field. EntangleBehaviour reads that field's Id, so Init must run
 * before any behaviour asks for its Ability. When the carrying card dies with a known killer, the
 * behaviour plays the trigger sequence and passes the killer to EntangleManager, which adds a -2
 * attack modification.
 */
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;
using BepInEx;
using BepInEx.Logging;
using DiskCardGame;
using HarmonyLib;
using UnityEngine;
using InscryptionAPI.Card;
using InscryptionAPI.Helpers;

namespace GALROVIA.Entangle
{
    public static class EntangleAPI
    {
        /// <summary>
        /// Null until Init assigns the value returned by AbilityManager.Add.
        /// </summary>
        public static AbilityManager.FullAbility ability;

        public static void Init()
        {
            var info = ScriptableObject.CreateInstance<AbilityInfo>();
            info.name = "Entangle";
            info.rulebookName = "Entangle";
            info.metaCategories = new List<AbilityMetaCategory>
            {
                AbilityMetaCategory.Part1Rulebook,
                AbilityMetaCategory.Part1Modular
            };
            info.powerLevel = 3;
            info.opponentUsable = true;
            info.canStack = false;

            var artwork = TextureHelper.GetImageAsTexture("GalroVia_Entangle.png");

            var pixelArt = TextureHelper.GetImageAsTexture("GalroVia_Entangle_px.png");
            // The pixel icon is optional; when no texture comes back, pixelIcon stays unset.
            if (pixelArt != null)
            {
                // The rect covers the whole texture and the pivot sits at its centre.
                info.pixelIcon = Sprite.Create(pixelArt, new Rect(0f, 0f, pixelArt.width, pixelArt.height), new Vector2(0.5f, 0.5f));
            }

            // The description is written through reflection as a non-public instance field; if the
            // lookup fails, the description stays unset and Init carries on.
            var descField = typeof(AbilityInfo).GetField("rulebookDescription", BindingFlags.NonPublic | BindingFlags.Instance);
            if (descField != null)
            {
                descField.SetValue(info, "When [creature] is killed, the creature that killed it permanently loses 2 attack.");
            }

            ability = AbilityManager.Add("GALROVIA", info, typeof(EntangleBehaviour), artwork);
        }
    }

    public class EntangleBehaviour : AbilityBehaviour
    {
        public override Ability Ability => EntangleAPI.ability.Id;

        /// <summary>
        /// Despite the hook's name, this returns true only when the dying card is this ability's
        /// own card and a killer is reported; another card dying, or a death with no killer,
        /// returns false.
        /// </summary>
        public override bool RespondsToOtherCardDie(PlayableCard card, CardSlot deathSlot, bool fromCombat, PlayableCard killer)
        {
            if (base.Card == null)
            {
                return false;
            }
            else if (base.Card.Dead && card != base.Card)
            {
                return false;
            }
            else if (card != base.Card)
            {
                return false;
            }
            else if (killer == null)
            {
                return false;
            }
            return true;
        }

        public override IEnumerator OnOtherCardDie(PlayableCard card, CardSlot deathSlot, bool fromCombat, PlayableCard killer)
        {
            yield return base.PreSuccessfulTriggerSequence();

            if (killer == null)
            {
                yield break;
            }

            // Checked after the pre-trigger sequence, so a killer that is already dead gets no
            // modification.
            if (killer.Dead)
            {
                yield break;
            }

            EntangleManager.ApplyAttackPenalty(killer);
            killer.Anim.StrongNegationEffect();
            // The short pause lets the negation animation show before the trigger ends.
            yield return new WaitForSeconds(0.15f);
        }
    }

    public static class EntangleManager
    {
        public static void ApplyAttackPenalty(PlayableCard killer)
        {
            if (killer == null)
            {
                return;
            }

            if (killer.Dead)
            {
                return;
            }

            var mod = new CardModificationInfo();
            // For example, a killer with 3 attack gets an adjustment of -2, so 3 + (-2) = 1.
            mod.attackAdjustment = -2;
            killer.AddTemporaryMod(mod);
        }
    }

    [BepInPlugin("GALROVIA.Entangle", "GALROVIA Entangle", "1.0.0")]
    public class Plugin : BaseUnityPlugin
    {
        /// <summary>
        /// These values repeat the BepInPlugin attribute's arguments, so both places must change
        /// together.
        /// </summary>
        public const string PluginGuid = "GALROVIA.Entangle";
        public const string PluginName = "GALROVIA Entangle";
        public const string PluginVersion = "1.0.0";
        public static ManualLogSource Log;

        private void Awake()
        {
            Log = Logger;
            Log.LogInfo("[GALROVIA] Loading Entangle...");

            EntangleAPI.Init();

            var harmony = new Harmony(PluginGuid);
            harmony.PatchAll();

            Log.LogInfo("[GALROVIA] Entangle loaded successfully.");
        }
    }
}
