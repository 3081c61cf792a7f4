/*
 * Registers Water Music. Each behaviour instance enters a shared static list on Awake and leaves
 * it on OnDestroy. A Harmony postfix on Submerge.OnResurface finds the resurfacing card by
 * reflection and passes it to every listed behaviour. Each behaviour whose card is alive on the
 * board then adds a temporary mod to the creature: +1 attack for an ally, -1 for an enemy. It
 * keeps a running per-creature total.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using DiskCardGame;
using InscryptionAPI.Card;
using InscryptionAPI.Helpers;
using HarmonyLib;

namespace GALROVIA.WaterMusic
{
    public static class WaterMusicAPI
    {
        public static AbilityManager.FullAbility ability;
        public static Ability WaterMusicAbility;

        public static void Init()
        {
            AbilityInfo info = ScriptableObject.CreateInstance<AbilityInfo>();
            info.name = "Water Music";
            info.rulebookName = "Water Music";
            info.metaCategories = new List<AbilityMetaCategory> { AbilityMetaCategory.Part1Rulebook };
            info.powerLevel = 4;
            info.opponentUsable = false;
            info.canStack = false;

            Texture icon = TextureHelper.GetImageAsTexture("GalroVia_Water_Music.png");
            FieldInfo fi = typeof(AbilityInfo).GetField("rulebookDescription", BindingFlags.NonPublic | BindingFlags.Instance);
            if (fi != null)
                fi.SetValue(info, "When a creature emerges, if it is an ally, [creature] gives it 1 Power; if it is an enemy, [creature] reduces it by 1.");

            ability = AbilityManager.Add("GALROVIA", info, typeof(WaterMusicBehaviour), icon);
            WaterMusicAbility = info.ability;
        }
    }

    public class WaterMusicBehaviour : ExtendedAbilityBehaviour
    {
        public override Ability Ability => WaterMusicAPI.ability.Id;

        /// <summary>
        /// Shared by all instances and the patch. Membership follows the component's lifetime, not
        /// whether its card is on the board, so IsValid filters the rest.
        /// </summary>
        public static List<WaterMusicBehaviour> ActiveWaterMusic = new List<WaterMusicBehaviour>();
        /// <summary>
        /// Net attack change this instance has applied to each creature; for example, two ally
        /// resurfaces give 2 and two enemy resurfaces give -2.
        /// </summary>
        private readonly Dictionary<PlayableCard, int> AppliedBuff = new Dictionary<PlayableCard, int>();

        private void Awake()
        {
            if (!ActiveWaterMusic.Contains(this))
                ActiveWaterMusic.Add(this);
        }

        private void OnDestroy()
        {
            ActiveWaterMusic.Remove(this);
            AppliedBuff.Clear();
        }

        public bool IsValid()
        {
            return Card != null && !Card.Dead && Card.OnBoard;
        }

        public void OnCreatureResurface(PlayableCard creature)
        {
            if (!IsValid()) return;
            if (creature == null || creature.Dead)
                return;

            // Sides are compared by OpponentCard, so a creature on this card's side, including
            // this card itself, counts as an ally. Each resurface adds a new mod, so an ally that
            // resurfaces three times ends with +3 attack.
            bool isAlly = Card.OpponentCard == creature.OpponentCard;
            int buff = isAlly ? 1 : -1;

            if (AppliedBuff.ContainsKey(creature))
                AppliedBuff[creature] += buff;
            else
                AppliedBuff.Add(creature, buff);

            CardModificationInfo mod = new CardModificationInfo();
            mod.attackAdjustment = buff;
            creature.AddTemporaryMod(mod);
            creature.OnStatsChanged();
        }
    }

    [HarmonyPatch(typeof(Submerge), "OnResurface")]
    public static class WaterMusicResurfacePatch
    {
        [HarmonyPostfix]
        public static void Postfix(Submerge __instance)
        {
            if (__instance == null) return;

            PlayableCard card = GetCard(__instance);
            if (card == null)
                return;

            // A copy is iterated so that list changes during the callbacks do not disturb the
            // loop. Destroyed Unity objects compare equal to null and are skipped.
            foreach (WaterMusicBehaviour behaviour in new List<WaterMusicBehaviour>(WaterMusicBehaviour.ActiveWaterMusic))
            {
                if (behaviour == null) continue;
                behaviour.OnCreatureResurface(card);
            }
        }

        /// <summary>
        /// Walks from the runtime type up through its base types. At each level it checks
        /// properties before fields and returns the value of the first one typed exactly
        /// PlayableCard. Returns null if none is found.
        /// </summary>
        private static PlayableCard GetCard(Submerge submerge)
        {
            Type type = submerge.GetType();
            while (type != null)
            {
                PropertyInfo[] properties = type.GetProperties(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
                foreach (PropertyInfo p in properties)
                {
                    if (p.PropertyType == typeof(PlayableCard))
                        return p.GetValue(submerge) as PlayableCard;
                }

                FieldInfo[] fields = type.GetFields(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
                foreach (FieldInfo f in fields)
                {
                    if (f.FieldType == typeof(PlayableCard))
                        return f.GetValue(submerge) as PlayableCard;
                }

                type = type.BaseType;
            }

            return null;
        }
    }
}
