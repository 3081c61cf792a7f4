/*
 * Registers the Brittle Copy sigil and, when its player-side bearer kills another card, adds a
 * copy of the bearer with Brittle and a lower cost to the hand. Init has to run first, since the
 * behaviour's Ability property reads the id from the static registration. On a kill, the response
 * check and the coroutine both confirm that the bearer is alive, player-owned and the killer. The
 * coroutine then asks CreateCopyInfo for the copy's data, plays the trigger and spawns the copy.
 * CreateCopyInfo clones the bearer's info and rebuilds its mod list, using HasDynamicStat, a
 * reflection scan for stat-icon abilities, to decide which stats to pin with explicit mods.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DiskCardGame;
using InscryptionAPI.Card;
using InscryptionAPI.Helpers;
using UnityEngine;
using System.Reflection;

namespace GALROVIA.BrittleCopy
{
    public static class BrittleCopyAPI
    {
        public static AbilityManager.FullAbility ability;
        public static Ability BrittleCopyAbility;

        public static void Init()
        {
            var brittleCopyInfo = ScriptableObject.CreateInstance<AbilityInfo>();
            brittleCopyInfo.name = "Brittle Copy";
            brittleCopyInfo.rulebookName = "Brittle Copy";
            brittleCopyInfo.metaCategories = new List<AbilityMetaCategory>
            {
                AbilityMetaCategory.Part1Rulebook,
                AbilityMetaCategory.Part3Rulebook
            };
            brittleCopyInfo.powerLevel = 3;
            brittleCopyInfo.opponentUsable = false;
            brittleCopyInfo.canStack = false;

            var tex = TextureHelper.GetImageAsTexture("GalroVia_BrittleCopy.png", FilterMode.Point);
            Texture2D pixTex = TextureHelper.GetImageAsTexture("GalroVia_BrittleCopy_px.png", FilterMode.Point);
            if (pixTex != null)
            {
                brittleCopyInfo.pixelIcon = Sprite.Create(pixTex, new Rect(0f, 0f, pixTex.width, pixTex.height), new Vector2(0.5f, 0.5f));
            }
            var field = typeof(AbilityInfo).GetField("rulebookDescription",
                BindingFlags.Instance | BindingFlags.NonPublic);
            if (field != null)
            {
                field.SetValue(brittleCopyInfo, "When [creature] kills another creature, create a copy of itself with Brittle. The copy has a lower cost.");
            }

            ability = AbilityManager.Add("GALROVIA", brittleCopyInfo, typeof(BrittleCopyBehaviour), tex);
            BrittleCopyAbility = brittleCopyInfo.ability;

            // Adds the id to the learned list only when it is absent, so calling Init more than
            // once leaves a single entry.
            if (!ProgressionData.Data.learnedAbilities.Contains(ability.Id))
                ProgressionData.Data.learnedAbilities.Add(ability.Id);
        }
    }

    public class BrittleCopyBehaviour : AbilityBehaviour
    {
        public override Ability Ability => BrittleCopyAPI.ability.Id;

        /// <summary>
        /// Opponent-side bearers never respond, and the dead card must be some card other than the
        /// bearer that the bearer itself killed.
        /// </summary>
        public override bool RespondsToOtherCardDie(PlayableCard card, CardSlot deathSlot, bool fromCombat, PlayableCard killer)
        {
            if (Card == null || Card.Dead)
                return false;
            if (Card.OpponentCard)
                return false;

            if (card == null || card == Card)
                return false;

            return killer == Card;
        }

        public override IEnumerator OnOtherCardDie(PlayableCard deadCard, CardSlot deathSlot, bool fromCombat, PlayableCard killer)
        {
            if (Card == null || Card.Dead)
                yield break;
            if (Card.OpponentCard)
                yield break;

            if (deadCard == null || killer != Card)
                yield break;

            // The copy is built before the trigger sequence, so when building fails (null) the
            // sigil exits without showing any trigger.
            CardInfo copyInfo = CreateCopyInfo();
            if (copyInfo == null)
                yield break;

            yield return PreSuccessfulTriggerSequence();

            // Checked again because the bearer may have died while the trigger sequence was
            // running.
            if (Card == null || Card.Dead)
                yield break;

            // The hand spawn is shown from the default view; when another view is active, it
            // switches there with a short pause before and after.
            if (ViewManager.Instance.CurrentView != View.Default)
            {
                yield return new WaitForSeconds(0.2f);
                ViewManager.Instance.SwitchToView(View.Default, false, false);
                yield return new WaitForSeconds(0.2f);
            }

            yield return CardSpawner.Instance.SpawnCardToHand(copyInfo, null, 0.25f);
            yield return LearnAbility(0.1f);
        }

        private CardInfo CreateCopyInfo()
        {
            if (Card == null || Card.Info == null)
                return null;

            // Works on a clone of the bearer's info; a null result from the cast ends the copy.
            CardInfo copyInfo = Card.Info.Clone() as CardInfo;
            if (copyInfo == null)
                return null;

            // A fresh list is assigned so the mods below are built from scratch, and adding to it
            // cannot touch the bearer's Mods list.
            copyInfo.Mods = new List<CardModificationInfo>();

            bool hasDynamicAttack = HasDynamicStat(Card.Info, true);
            bool hasDynamicHealth = HasDynamicStat(Card.Info, false);

            if (Card.Info.Mods != null)
            {
                foreach (CardModificationInfo mod in Card.Info.Mods)
                {
                    // nonCopyable mods stay on the bearer only. Every other mod is cloned onto the
                    // copy, with its attack or health adjustment zeroed when that stat is driven
                    // by a stat icon, so the icon alone sets it.
                    if (mod == null || mod.nonCopyable)
                        continue;

                    CardModificationInfo gainedMod = (CardModificationInfo)mod.Clone();

                    // 如果是动态属性，直接归零
                    if (hasDynamicAttack)
                        gainedMod.attackAdjustment = 0;
                    if (hasDynamicHealth)
                        gainedMod.healthAdjustment = 0;

                    copyInfo.Mods.Add(gainedMod);
                }
            }

            // 1. 添加脆弱，一般而言这都应该排在最前
            var brittleMod = new CardModificationInfo();
            brittleMod.abilities = new List<Ability> { Ability.Brittle };
            copyInfo.Mods.Add(brittleMod);

            // 2. 根据动态属性状态设置攻击力
            if (!hasDynamicAttack)
            {
                // Pins the copy's attack to the bearer's current attack, buffs included: the gap
                // between that and what the copy reads after its cloned mods becomes one more mod.
                // For example, a bearer at 3 and a copy reading 2 give a +1 attackAdjustment; no
                // mod is added when they match.
                int currentAttack = Card.Attack;
                int copyBaseAttack = copyInfo.Attack;
                int attackAdjustment = currentAttack - copyBaseAttack;

                if (attackAdjustment != 0)
                {
                    CardModificationInfo powerMod = new CardModificationInfo();
                    powerMod.attackAdjustment = attackAdjustment;
                    copyInfo.Mods.Add(powerMod);
                }
            }

            // 3. 根据动态属性状态设置生命值
            if (!hasDynamicHealth)
            {
                // 使用反射获取 baseHealth
                var baseHealthField = HarmonyLib.AccessTools.Field(typeof(CardInfo), "baseHealth");
                // Without the baseHealth field the copy is abandoned: null here makes
                // OnOtherCardDie stop before its trigger sequence.
                if (baseHealthField == null)
                {
                    Debug.LogError("[BrittleCopy] 找不到 CardInfo.baseHealth 字段，无法创建副本。");
                    return null;
                }

                // Unlike attack, the health target is base health plus the copyable mods'
                // adjustments rather than the live Health, so damage the bearer has taken does not
                // carry over. For example, base 2 with one +1 mod gives a target of 3; if the copy
                // already reads 3, no mod is added.
                int originalBaseHealth = (int)baseHealthField.GetValue(Card.Info);

                // 如果有修改，加上修改后的生命值调整
                if (Card.Info.Mods != null)
                {
                    foreach (CardModificationInfo mod in Card.Info.Mods)
                    {
                        if (mod == null || mod.nonCopyable)
                            continue;
                        originalBaseHealth += mod.healthAdjustment;
                    }
                }

                int copyBaseHealth = copyInfo.Health;
                int healthAdjustment = originalBaseHealth - copyBaseHealth;

                if (healthAdjustment != 0)
                {
                    CardModificationInfo healthMod = new CardModificationInfo();
                    healthMod.healthAdjustment = healthAdjustment;
                    copyInfo.Mods.Add(healthMod);
                }
            }

            // 4. 设置费用削减
            int blood = copyInfo.BloodCost;
            int bones = copyInfo.BonesCost;
            CardModificationInfo costMod = new CardModificationInfo();
            // Each adjustment is the new cost minus the old: blood drops by 1 and bones by 3,
            // neither below zero. For example, blood 2 gives -1, blood 0 gives 0 and bones 2 gives
            // -2; other cost kinds are left as they are.
            costMod.bloodCostAdjustment = Mathf.Max(0, blood - 1) - blood;
            costMod.bonesCostAdjustment = Mathf.Max(0, bones - 3) - bones;
            copyInfo.Mods.Add(costMod);

            return copyInfo;
        }

        /// <summary>
        /// Returns true when some registered stat icon that applies to the requested stat (attack
        /// when checkAttack is true, health otherwise) has its AbilityId among the card's special
        /// triggered abilities. A card with none of those returns false without scanning the icons.
        /// </summary>
        private static bool HasDynamicStat(CardInfo cardInfo, bool checkAttack)
        {
            if (cardInfo == null)
                return false;

            var specialAbilities = GetSpecialTriggeredAbilities(cardInfo);
            if (specialAbilities.Count == 0)
                return false;

            foreach (var statIcon in InscryptionAPI.Card.StatIconManager.AllStatIcons)
            {
                if (statIcon == null || statIcon.Info == null)
                    continue;

                bool applies = checkAttack ? statIcon.Info.appliesToAttack : statIcon.Info.appliesToHealth;
                if (!applies)
                    continue;

                if (specialAbilities.Contains(statIcon.AbilityId))
                    return true;
            }

            return false;
        }

        /// <summary>
        /// Walks from the runtime type up through its base types, reading each level's declared
        /// instance fields and readable, non-indexed properties of any visibility; DeclaredOnly
        /// keeps inherited members from being read again at each level. Members whose read throws
        /// are skipped. The same value may be added more than once, which does not change the
        /// result since the caller only uses Contains.
        /// </summary>
        private static List<SpecialTriggeredAbility> GetSpecialTriggeredAbilities(CardInfo cardInfo)
        {
            var result = new List<SpecialTriggeredAbility>();
            if (cardInfo == null)
                return result;

            Type type = cardInfo.GetType();

            while (type != null)
            {
                var fields = type.GetFields(System.Reflection.BindingFlags.Instance |
                                            System.Reflection.BindingFlags.Public |
                                            System.Reflection.BindingFlags.NonPublic |
                                            System.Reflection.BindingFlags.DeclaredOnly);
                foreach (var field in fields)
                {
                    object value;
                    try
                    {
                        value = field.GetValue(cardInfo);
                    }
                    catch
                    {
                        continue;
                    }

                    AddSpecialAbilities(value, result);
                }

                var properties = type.GetProperties(System.Reflection.BindingFlags.Instance |
                                                   System.Reflection.BindingFlags.Public |
                                                   System.Reflection.BindingFlags.NonPublic |
                                                   System.Reflection.BindingFlags.DeclaredOnly);
                foreach (var prop in properties)
                {
                    if (!prop.CanRead)
                        continue;
                    if (prop.GetIndexParameters().Length != 0)
                        continue;

                    object value;
                    try
                    {
                        value = prop.GetValue(cardInfo, null);
                    }
                    catch
                    {
                        continue;
                    }

                    AddSpecialAbilities(value, result);
                }

                type = type.BaseType;
            }

            return result;
        }

        /// <summary>
        /// Accepts either one SpecialTriggeredAbility or any enumerable, adding every element that
        /// is one; None values and other element types are ignored.
        /// </summary>
        private static void AddSpecialAbilities(object value, List<SpecialTriggeredAbility> result)
        {
            if (value == null)
                return;

            if (value is SpecialTriggeredAbility single)
            {
                if (single != SpecialTriggeredAbility.None)
                    result.Add(single);
                return;
            }

            if (value is System.Collections.IEnumerable enumerable)
            {
                foreach (var item in enumerable)
                {
                    if (item is SpecialTriggeredAbility itemValue && itemValue != SpecialTriggeredAbility.None)
                        result.Add(itemValue);
                }
            }
        }
    }
}
