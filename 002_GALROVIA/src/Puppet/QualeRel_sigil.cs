/*
 * Keeps a static list of owner/puppet pairs of PlayableCard and copies card modifications from an
 * owner onto its puppets. Two Harmony postfixes on PlayableCard's passive attack and health buff
 * methods add a bound owner's passive buff to a puppet's result, but only if the puppet has the
 * PuppetAPI ability. A third postfix on TakeDamage consumes handlers queued through RegisterRage
 * for that card and runs each responding one before the original damage coroutine. Pairs must be
 * made with Bind before the buff patches have any effect, and a rage registration lasts for one
 * TakeDamage call.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using APIPlugin;
using DiskCardGame;
using HarmonyLib;
using UnityEngine;
using GBC;
using InscryptionAPI.TalkingCards;
using System.Reflection;
using InscryptionAPI.Card;
using InscryptionAPI.Encounters;
using InscryptionAPI.Helpers;

namespace GALROVIA.Puppet
{
    // 庸者辅助功能（PuppetHelper）
    public static class PuppetHelper
    {
        /// <summary>
        /// Shared by every PuppetHelper method. Bind keeps each pair from being stored twice. Order
        /// matters, because GetOwner returns the earliest matching entry.
        /// </summary>
        private static readonly List<PuppetBinding> bindings = new List<PuppetBinding>();

        private class PuppetBinding
        {
            public PlayableCard Owner;
            public PlayableCard Puppet;
        }

        /// <summary>
        /// 绑定傀儡卡牌与本体
        /// </summary>
        /// <param name="owner">本体卡牌</param>
        /// <param name="puppet">傀儡卡牌</param>
        public static void Bind(PlayableCard owner, PlayableCard puppet)
        {
            if (owner == null || puppet == null)
                return;

            // Binding the same pair twice stores it once. One owner may have many puppets, and a
            // puppet may also be stored under several owners.
            if (IsBound(owner, puppet))
                return;

            bindings.Add(new PuppetBinding
            {
                Owner = owner,
                Puppet = puppet,
            });
        }

        /// <summary>
        /// 判断两个卡牌是否是绑定关系
        /// </summary>
        /// <param name="owner">本体卡牌</param>
        /// <param name="puppet">傀儡卡牌</param>
        public static bool IsBound(PlayableCard owner, PlayableCard puppet)
        {
            if (owner == null || puppet == null)
                return false;

            // Direction matters: IsBound(a, b) checks a as owner and b as puppet, so it is not the
            // same as IsBound(b, a).
            return bindings.Any(x => x.Owner == owner && x.Puppet == puppet);
        }

        /// <summary>
        /// 获取该卡牌拥有的所有傀儡
        /// </summary>
        public static List<PlayableCard> GetPuppets(PlayableCard owner)
        {
            // Returns an empty list instead of null so callers can loop without a check.
            if (owner == null)
                return new List<PlayableCard>();

            // Builds a new list on each call, so callers may bind or unbind while looping over the
            // result.
            return bindings
                .Where(x => x.Owner == owner)
                .Select(x => x.Puppet)
                .Where(x => x != null)
                .ToList();
        }

        /// <summary>
        /// 获取傀儡卡牌绑定的本体
        /// </summary>
        public static PlayableCard GetOwner(PlayableCard puppet)
        {
            if (puppet == null)
                return null;

            // If the puppet was bound under several owners, the owner from the first binding added
            // is returned.
            var binding = bindings.FirstOrDefault(x => x.Puppet == puppet);
            return binding?.Owner;
        }

        /// <summary>
        /// 解绑两个绑定卡牌
        /// </summary>
        /// <param name="owner">本体卡牌</param>
        /// <param name="puppet">傀儡卡牌</param>
        public static void Unbind(PlayableCard owner, PlayableCard puppet)
        {
            if (owner == null || puppet == null)
                return;

            // Removes only this one direction; a pair stored the other way round stays.
            bindings.RemoveAll(x => x.Owner == owner && x.Puppet == puppet);
        }

        /// <summary>
        /// 解绑卡牌的所有绑定
        /// </summary>
        public static void UnbindAll(PlayableCard card)
        {
            if (card == null)
                return;

            // Clears the card in either role: removing A drops both (A, B) and (C, A).
            bindings.RemoveAll(x => x.Owner == card || x.Puppet == card);
        }

        /// <summary>
        /// 将本体卡牌的所有模块复制到指定傀儡
        /// </summary>
        public static void CopyAllModifications(PlayableCard owner, PlayableCard puppet)
        {
            // Copies permanent mods first, then temporary ones, and ends with one more refresh.
            // Calling it twice adds every mod twice.
            if (owner == null || puppet == null)
                return;

            // 复制固有模块
            if (owner.Info != null && owner.Info.Mods != null)
            {
                // Only the owner's Info is null-checked; the puppet's Info is used directly.
                if (puppet.Info.Mods == null)
                {
                    puppet.Info.Mods = new List<CardModificationInfo>();
                }

                foreach (var mod in owner.Info.Mods)
                {
                    CopyModificationToCard(mod, puppet);
                }
            }

            // 复制临时模块
            if (owner.TemporaryMods != null)
            {
                foreach (var mod in owner.TemporaryMods)
                {
                    CopyTemporaryModificationToCard(mod, puppet);
                }
            }

            // Runs even when nothing was copied, so the puppet's display is always refreshed.
            puppet.OnStatsChanged();
        }

        /// <summary>
        /// 将模块复制到指定傀儡
        /// </summary>
        public static CardModificationInfo CopyModificationToCard(CardModificationInfo sourceMod, PlayableCard target)
        {
            if (sourceMod == null || target == null)
                return null;

            // Mods flagged nonCopyable are skipped. The null result looks the same as a null-input
            // call.
            if (sourceMod.nonCopyable)
                return null;

            // The puppet gets its own cloned mod object rather than the owner's instance.
            var copy = sourceMod.Clone() as CardModificationInfo;
            if (copy == null)
                return null;

            // 确保傀儡的固有模块表存在
            if (target.Info.Mods == null)
            {
                target.Info.Mods = new List<CardModificationInfo>();
            }

            // Each call appends another copy; copying a +1 attack mod twice gives the puppet +2.
            target.Info.Mods.Add(copy);
            target.OnStatsChanged();

            return copy;
        }

        /// <summary>
        /// 将临时模块复制到指定傀儡
        /// </summary>
        public static CardModificationInfo CopyTemporaryModificationToCard(CardModificationInfo sourceMod, PlayableCard target)
        {
            if (sourceMod == null || target == null)
                return null;

            if (sourceMod.nonCopyable)
                return null;

            var copy = sourceMod.Clone() as CardModificationInfo;
            if (copy == null)
                return null;

            // Goes to the puppet's temporary mods, not Info.Mods, and this method makes no
            // OnStatsChanged call of its own.
            target.AddTemporaryMod(copy);

            return copy;
        }

        /// <summary>
        /// 将新增的模块同步给所有傀儡
        /// </summary>
        public static void SyncModification(PlayableCard owner, CardModificationInfo modification, bool temporary = true)
        {
            if (owner == null || modification == null)
                return;

            var puppets = GetPuppets(owner);

            foreach (var puppet in puppets)
            {
                if (puppet == null)
                    continue;

                // Defaults to temporary, so callers must pass false to write into the puppet's
                // permanent Info.Mods.
                if (temporary)
                {
                    CopyTemporaryModificationToCard(modification, puppet);
                }
                else
                {
                    CopyModificationToCard(modification, puppet);
                }
            }
        }

        /// <summary>
        /// 刷新傀儡的数据显示（力量/生命值等）
        /// </summary>
        public static void SyncCurrentResults(PlayableCard owner, PlayableCard puppet)
        {
            if (owner == null || puppet == null)
                return;

            // Only recomputes the puppet's shown stats; no values are moved from the owner.
            if (!IsBound(owner, puppet))
                return;

            puppet.OnStatsChanged();
        }

        /// <summary>
        /// 刷新指定本体卡牌所有傀儡的数据显示
        /// </summary>
        public static void SyncAllPuppets(PlayableCard owner)
        {
            if (owner == null)
                return;

            var puppets = GetPuppets(owner);

            foreach (var puppet in puppets)
            {
                if (puppet == null)
                    continue;

                // Each puppet found under this owner is refreshed through the bound-pair check.
                SyncCurrentResults(owner, puppet);
            }
        }

        /// <summary>
        /// 将该卡牌和绑定的卡牌的修改结果同步
        /// </summary>
        public static void SyncAll(PlayableCard owner, PlayableCard puppet)
        {
            if (owner == null || puppet == null)
                return;

            if (!IsBound(owner, puppet))
                return;

            // Does the same work as SyncCurrentResults for a bound pair.
            SyncCurrentResults(owner, puppet);
        }
    }

    // 被动生效修补
    [HarmonyPatch]
    [HarmonyPriority(Priority.Last)]
    public static class PuppetPassiveAttackPatch
    {
        /// <summary>
        /// Harmony patches whichever method this returns, which here is the cached
        /// GetPassiveAttackBuffs lookup.
        /// </summary>
        static MethodBase TargetMethod()
            => GetPassiveAttackBuffsMethod;

        // 防止 A 评估 B、B 又评估 A 导致死循环
        private static readonly System.Collections.Generic.HashSet<PlayableCard> evaluating = new System.Collections.Generic.HashSet<PlayableCard>();

        /// <summary>
        /// With Priority.Last on the class, this postfix runs after other postfixes, so __result
        /// already holds their changes.
        /// </summary>
        [HarmonyPostfix]
        static void Postfix(PlayableCard __instance, ref int __result)
        {
            if (__instance == null) return;
            // A card already being evaluated by this patch gets its result unchanged.
            if (evaluating.Contains(__instance)) return;

            // 用 GALROVIA PuppeteerAPI 定义的傀儡能力
            if (!__instance.HasAbility(PuppetAPI.ability.Id)) return;

            // 找到绑定的主牌
            PlayableCard owner = PuppetHelper.GetOwner(__instance);
            if (owner == null) return;

            // 不能给自己反射
            if (owner == __instance) return;

            // The finally block removes the card from the set even if the owner lookup throws, so
            // later calls are not blocked.
            evaluating.Add(__instance);
            try
            {
                int baseResult = __result;
                // Example: a puppet whose own passive attack is 1 and whose owner reports 2
                // returns 3.
                int ownerPassive = GetOwnerPassiveAttack(owner);
                __result = baseResult + ownerPassive;
            }
            finally
            {
                evaluating.Remove(__instance);
            }
        }

        private static int GetOwnerPassiveAttack(PlayableCard owner)
        {
            if (owner == null) return 0;
            // If the owner is already being evaluated, it adds 0 instead of recursing.
            if (evaluating.Contains(owner)) return 0;

            // The owner is in the set during Invoke, so its own postfix returns early. For A bound
            // to B and B bound to C, A gets B's unpatched passive, not C's as well: only one level
            // is added.
            evaluating.Add(owner);
            try
            {
                // 反射：PlayableCard.GetPassiveAttackBuffs(): int
                object passiveObj = GetPassiveAttackBuffsMethod.Invoke(owner, null);

                // int 会装箱进 object
                if (passiveObj is int passiveInt)
                {
                    return passiveInt;
                }

                // Any result that is not a boxed int, including null, adds nothing.
                return 0;
            }
            finally
            {
                evaluating.Remove(owner);
            }
        }

        // 缓存方法，别每次 reflection lookup
        private static readonly System.Reflection.MethodInfo GetPassiveAttackBuffsMethod =
            AccessTools.Method(typeof(PlayableCard), "GetPassiveAttackBuffs");
    }

    // patch 生命
    [HarmonyPatch]
    [HarmonyPriority(Priority.Last)]
    public static class PuppetPassiveHealthPatch
    {
        /// <summary>
        /// Mirrors the attack patch for GetPassiveHealthBuffs, with its own evaluating set so
        /// attack and health lookups don't block each other.
        /// </summary>
        static MethodBase TargetMethod()
            => GetPassiveHealthBuffsMethod;

        // 防止 A 评估 B、B 又评估 A 导致死循环
        private static readonly System.Collections.Generic.HashSet<PlayableCard> evaluating = new System.Collections.Generic.HashSet<PlayableCard>();

        [HarmonyPostfix]
        static void Postfix(PlayableCard __instance, ref int __result)
        {
            if (__instance == null) return;
            if (evaluating.Contains(__instance)) return;

            // 只影响带该能力的 PlayableCard
            if (!__instance.HasAbility(PuppetAPI.ability.Id)) return;

            // 找到它绑定的本体
            PlayableCard owner = PuppetHelper.GetOwner(__instance);
            if (owner == null) return;

            // 不能给自己反射（避免死循环）
            if (owner == __instance) return;

            evaluating.Add(__instance);
            try
            {
                int baseResult = __result;
                // Example: a puppet with passive health 0 and an owner reporting 1 returns 1.
                int ownerPassive = GetOwnerPassiveHealth(owner);
                __result = baseResult + ownerPassive;
            }
            finally
            {
                evaluating.Remove(__instance);
            }
        }

        private static int GetOwnerPassiveHealth(PlayableCard owner)
        {
            if (owner == null) return 0;
            // Same one-level rule as the attack patch: the owner's own postfix sees it in the set
            // and adds nothing further.
            if (evaluating.Contains(owner)) return 0;

            evaluating.Add(owner);
            try
            {
                // 反射：PlayableCard.GetPassiveHealthBuffs(): int
                object passiveObj = GetPassiveHealthBuffsMethod.Invoke(owner, null);

                // int 会装箱进 object
                if (passiveObj is int passiveInt)
                {
                    return passiveInt;
                }

                // A result that is not a boxed int counts as 0.
                return 0;
            }
            finally
            {
                evaluating.Remove(owner);
            }
        }

        // 缓存方法，别每次 reflection lookup
        private static readonly System.Reflection.MethodInfo GetPassiveHealthBuffsMethod =
            AccessTools.Method(typeof(PlayableCard), "GetPassiveHealthBuffs");
    }

    // 暴怒检测
    [HarmonyPatch(typeof(PlayableCard), nameof(PlayableCard.TakeDamage))]
    public static class RageTakeDamagePatch
    {
        /// <summary>
        /// Queued handlers keyed by the card that will take damage. Each list is used by the next
        /// TakeDamage call on that card and then dropped.
        /// </summary>
        private static readonly Dictionary<PlayableCard, List<IRagePreTakeDamage>> PendingRage =
            new Dictionary<PlayableCard, List<IRagePreTakeDamage>>();

        /// <summary>
        /// Null target or handler is ignored. A handler already queued for the target is not added
        /// again.
        /// </summary>
        public static void RegisterRage(PlayableCard target, IRagePreTakeDamage rage)
        {
            if (target == null) return;
            if (rage == null) return;

            List<IRagePreTakeDamage> list;
            if (!PendingRage.TryGetValue(target, out list))
            {
                list = new List<IRagePreTakeDamage>();
                PendingRage.Add(target, list);
            }

            if (!list.Contains(rage))
            {
                list.Add(rage);
            }
        }

        /// <summary>
        /// 800 equals Harmony's Priority.First, so this postfix runs before lower-priority
        /// TakeDamage postfixes, which then see the wrapped enumerator.
        /// </summary>
        [HarmonyPostfix]
        [HarmonyPriority(800)]
        private static void Postfix(
            PlayableCard __instance,
            int damage,
            PlayableCard attacker,
            ref IEnumerator __result)
        {
            List<IRagePreTakeDamage> triggers = null;

            if (__instance != null)
            {
                PendingRage.TryGetValue(__instance, out triggers);
            }

            // With nothing queued, the original coroutine is left untouched.
            if (triggers == null || triggers.Count == 0)
            {
                return;
            }

            // The handlers are copied and the entry is removed when TakeDamage is called, not when
            // the coroutine runs. A handler that registers again while running is queued for the
            // next hit.
            var triggerSnapshot = new List<IRagePreTakeDamage>(triggers);
            PendingRage.Remove(__instance);

            var original = __result;
            // Example: handlers X and Y queued, and only X responds. The wrapped coroutine runs
            // X's coroutine, skips Y, then runs the original damage.
            __result = RunRageThenDamage(__instance, damage, attacker, triggerSnapshot, original);
        }

        private static IEnumerator RunRageThenDamage(
            PlayableCard target,
            int damage,
            PlayableCard attacker,
            List<IRagePreTakeDamage> triggers,
            IEnumerator original)
        {
            for (int i = 0; i < triggers.Count; i++)
            {
                var rage = triggers[i];
                if (rage == null) continue;

                // Checked lazily when the coroutine runs. The damage passed is the value given to
                // TakeDamage, and the original enumerator was already built with that amount.
                if (!rage.RespondsToRagePreTakeDamage(target, damage, attacker))
                {
                    continue;
                }

                // When Unity's coroutine scheduler drives this, the nested IEnumerator runs to
                // completion before the next handler.
                yield return rage.OnRagePreTakeDamage(target, damage, attacker);
            }

            if (original != null)
            {
                // The original damage always comes after all the handlers.
                yield return original;
            }
        }
    }

    // 声明接口
    public interface IRagePreTakeDamage
    {
        /// <summary>
        /// Called when the wrapped damage coroutine runs. Returning false skips this handler for
        /// this hit only, because the registration is already consumed.
        /// </summary>
        bool RespondsToRagePreTakeDamage(PlayableCard target, int damage, PlayableCard attacker);
        /// <summary>
        /// Its coroutine finishes before later handlers and before the damage itself.
        /// </summary>
        IEnumerator OnRagePreTakeDamage(PlayableCard target, int damage, PlayableCard attacker);
    }
}
