/*
 * Swaps a card into another card definition based on how many DeathShield stacks it carries, using
 * three extended properties on its CardInfo that name the target card for zero, one, and
 * two-or-more stacks. GetForm sorts the stack count into one of those three buckets, and
 * GetTargetCard looks up the card named for that bucket. Transform clones that card and appends
 * the current card's permanent mods to the clone. It then transforms the card in place, re-adds
 * the temporary mods captured beforehand and re-renders. Transform is a coroutine, so nothing
 * happens until it is yielded or started.
 */
using DiskCardGame;
using InscryptionAPI.Card;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace GALROVIA.CardHelper.Transform
{
    public static class ShieldTransform
    {
        // 普通形态（0盾）
        private const string NORMAL = "GALROVIA.ShieldTransform.Normal";

        // 一盾形态
        private const string ONE_SHIELD = "GALROVIA.ShieldTransform.OneShield";

        // 多盾形态（2盾及以上）
        private const string MULTI_SHIELD = "GALROVIA.ShieldTransform.MultiShield";

        // 获取当前盾层转换形态：0=普通，1=一盾，2=多盾
        public static int GetForm(PlayableCard card)
        {
            // A null card or a null Info reports 0 stacks, so it lands in form 0; for example, 3
            // stacks gives form 2.
            int shield = GetShieldStacks(card);

            // Negative counts are treated the same as zero.
            if (shield <= 0)
            {
                return 0;
            }

            if (shield == 1)
            {
                return 1;
            }

            return 2;
        }

        // 获取当前盾层数
        private static int GetShieldStacks(PlayableCard card)
        {
            if (card == null || card.Info == null)
            {
                return 0;
            }

            return card.GetAbilityStacks(Ability.DeathShield);
        }

        // 根据形态获取目标卡牌
        private static CardInfo GetTargetCard(PlayableCard card, int form)
        {
            if (card == null || card.Info == null)
            {
                return null;
            }

            string targetName = null;

            // Any form other than 0 or 1, including out-of-range values, reads the multi-shield
            // property.
            if (form == 0)
            {
                targetName = card.Info.GetExtendedProperty(NORMAL);
            }
            else if (form == 1)
            {
                targetName = card.Info.GetExtendedProperty(ONE_SHIELD);
            }
            else
            {
                targetName = card.Info.GetExtendedProperty(MULTI_SHIELD);
            }

            // A blank or whitespace-only property means this form has no target, and Transform
            // then stops without changing the card.
            if (string.IsNullOrWhiteSpace(targetName))
            {
                return null;
            }

            return CardLoader.GetCardByName(targetName);
        }

        // 判断是否已经是目标卡
        public static bool IsAlreadyTarget(PlayableCard card, CardInfo target)
        {
            if (card == null || card.Info == null || target == null)
            {
                return false;
            }

            // Only names are compared, so a card already showing the target's name is left alone
            // rather than being transformed into itself again.
            return card.Info.name == target.name;
        }

        // 执行形态变化
        public static IEnumerator Transform(PlayableCard card)
        {
            if (card == null || card.Info == null || card.Dead)
            {
                yield break;
            }

            int form = GetForm(card);
            CardInfo targetCard = GetTargetCard(card, form);

            if (targetCard == null)
            {
                yield break;
            }

            if (IsAlreadyTarget(card, targetCard))
            {
                yield break;
            }

            // The mods added below go onto this copy rather than onto the CardInfo returned by the
            // name lookup.
            CardInfo newCardInfo = targetCard.Clone() as CardInfo;
            if (newCardInfo == null)
            {
                yield break;
            }

            // 保留原卡当前所有 Mod
            List<CardModificationInfo> infoMods = new List<CardModificationInfo>();

            // Null entries are dropped, and the remaining mod objects are appended after any mods
            // the target already has, as references rather than copies.
            if (card.Info.Mods != null)
            {
                foreach (CardModificationInfo mod in card.Info.Mods)
                {
                    if (mod == null)
                    {
                        continue;
                    }

                    infoMods.Add(mod);
                }
            }

            if (infoMods.Count > 0)
            {
                if (newCardInfo.Mods == null)
                {
                    newCardInfo.Mods = new List<CardModificationInfo>();
                }

                foreach (CardModificationInfo infoMod in infoMods)
                {
                    newCardInfo.Mods.Add(infoMod);
                }
            }

            // 保留原卡当前所有临时 Mod
            List<CardModificationInfo> tempMods = new List<CardModificationInfo>();

            // Temporary mods are captured before the transform and re-added after it, so each one
            // carries over onto the new form.
            if (card.TemporaryMods != null)
            {
                foreach (CardModificationInfo tempMod in card.TemporaryMods)
                {
                    if (tempMod == null)
                    {
                        continue;
                    }

                    tempMods.Add(tempMod);
                }
            }

            // 直接变形成目标卡
            yield return card.TransformIntoCard(newCardInfo, null, null);

            // 重新添加临时 Mod
            if (tempMods.Count > 0)
            {
                // They are re-added in their original order, one at a time.
                foreach (CardModificationInfo tempMod in tempMods)
                {
                    card.AddTemporaryMod(tempMod);
                }
            }

            // 强制刷新显示
            card.RenderCard();
        }
    }
}
