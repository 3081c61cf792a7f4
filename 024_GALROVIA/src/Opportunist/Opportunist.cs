/*
 * Gives a card the Opportunist ability, which moves the card across the board toward whichever
 * side the scale currently favours. Harmony postfixes on LifeManager hook each way the scale can
 * change. The coroutines of ShowDamageSequence and CleanUp are wrapped so the check runs after
 * they finish, while SetNumWeightsImmediate and Reset start a check as a separate coroutine.
 * OpportunistBalanceWatcher reads LifeManager.Balance, finds each living on-board Opportunist card
 * that is on the other side, picks an empty slot on the favoured row, moves the card there and
 * flips its owner. A static flag lets only one check run at a time.
 */
using DiskCardGame;
using HarmonyLib;
using InscryptionAPI.Card;
using InscryptionAPI.Helpers;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Pixelplacement;

namespace GALROVIA.Opportunist
{
    //机会主义（Opportunist）:在天平倾斜时，[creature] 尝试移动至占优一方的阵线。

    public static class OpportunistAPI
    {
        public static AbilityManager.FullAbility ability;
        /// <summary>
        /// Copied from info after Add; the watcher and the behaviour match cards by this value, so
        /// Init must run before either is used.
        /// </summary>
        public static Ability OpportunistAbility;

        public static void Init()
        {
            AbilityInfo info = ScriptableObject.CreateInstance<AbilityInfo>();
            info.name = "Opportunist";
            info.rulebookName = "Opportunist";
            info.metaCategories = new System.Collections.Generic.List<AbilityMetaCategory> { AbilityMetaCategory.Part1Modular };
            info.powerLevel = -2;
            info.opponentUsable = false;
            info.canStack = false;

            Texture tex = TextureHelper.GetImageAsTexture("GalroVia_Opportunist.png");
            Texture2D pixelTex = TextureHelper.GetImageAsTexture("GalroVia_Opportunist_px.png");
            // The pixel icon is optional; without the image, info.pixelIcon is left unset.
            if (pixelTex != null)
                info.pixelIcon = Sprite.Create(pixelTex,
                    new Rect(0, 0, pixelTex.width, pixelTex.height),
                    new Vector2(0.5f, 0.5f));
            var rulebookDescField = typeof(AbilityInfo).GetField("rulebookDescription",
                System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
            if (rulebookDescField != null)
                rulebookDescField.SetValue(info, "When the balance tips toward its owner, [creature] tries to move to the enemy's side.");

            ability = AbilityManager.Add("GALROVIA", info, typeof(OpportunistBehaviour), tex);
            OpportunistAbility = info.ability;
        }
    }

    /// <summary>
    /// 在 ShowDamageSequence 之后检查天平
    /// 当天平倾斜时，机会主义卡牌会自动换边
    /// </summary>
    [HarmonyPatch(typeof(LifeManager), nameof(LifeManager.ShowDamageSequence))]
    public static class OpportunistShowDamageSequencePatch
    {
        /// <summary>
        /// Swaps the returned coroutine for a wrapper that plays it through and then checks the
        /// scale, so cards move only after the damage weights have been shown.
        /// </summary>
        [HarmonyPostfix]
        public static void Postfix(ref IEnumerator __result)
        {
            if (__result != null)
            {
                __result = OpportunistBalanceWatcher.AfterBalanceSequence(__result);
            }
        }
    }

    /// <summary>
    /// 在 SetNumWeightsImmediate 之后检查天平（游戏初始化时可能直接设置天平）
    /// </summary>
    [HarmonyPatch(typeof(LifeManager), nameof(LifeManager.SetNumWeightsImmediate))]
    public static class OpportunistSetWeightsPatch
    {
        /// <summary>
        /// This method is not treated as a coroutine here, so the check is started on its own
        /// through BoardManager instead of being chained.
        /// </summary>
        [HarmonyPostfix]
        public static void Postfix()
        {
            OpportunistBalanceWatcher.ScheduleCheck();
        }
    }

    /// <summary>
    /// 在 Reset 之后检查天平（战斗开始时重置天平）
    /// </summary>
    [HarmonyPatch(typeof(LifeManager), nameof(LifeManager.Reset))]
    public static class OpportunistResetPatch
    {
        [HarmonyPostfix]
        public static void Postfix()
        {
            OpportunistBalanceWatcher.ScheduleCheck();
        }
    }

    /// <summary>
    /// 在 CleanUp 之后检查天平（战斗结束时清理，可能带来最终天平变化）
    /// </summary>
    [HarmonyPatch(typeof(LifeManager), nameof(LifeManager.CleanUp))]
    public static class OpportunistCleanUpPatch
    {
        [HarmonyPostfix]
        public static void Postfix(ref IEnumerator __result)
        {
            if (__result != null)
            {
                __result = OpportunistBalanceWatcher.AfterBalanceSequence(__result);
            }
        }
    }

    public static class OpportunistBalanceWatcher
    {
        /// <summary>
        /// True while CheckAndMoveAll runs. It blocks overlapping checks, for example a card's
        /// resolve check that starts while a damage-sequence check is still moving cards.
        /// </summary>
        private static bool checking;

        /// <summary>
        /// 检查所有持有机会主义能力的卡牌，按天平倾斜方向换边
        /// </summary>
        public static IEnumerator CheckAndMoveAll()
        {
            // A call made while a check is already running ends at once, so its trigger is dropped
            // rather than queued.
            if (checking)
                yield break;

            checking = true;
            // The finally clears the flag when the loop ends, when any yield break below exits,
            // when an exception escapes or when the enumerator is disposed, so an aborted pass
            // does not lock out later checks.
            try
            {
                if (LifeManager.Instance == null)
                    yield break;

                int balance = LifeManager.Instance.Balance;
                // A level scale (balance 0) favours neither side, so no card moves.
                if (balance == 0)
                    yield break;

                // 天平 > 0 → 卡牌应该在玩家阵线
                // 天平 < 0 → 卡牌应该在对手阵线
                bool targetPlayerSide = balance > 0;

                // 收集棋盘上所有激活的卡牌
                List<PlayableCard> cards = GetOpportunistCards();

                // Example: Balance 3 makes targetPlayerSide true, so an Opportunist card on the
                // opponent row (OpponentCard true) is moved to a player slot; Balance -2 sends
                // player-side Opportunist cards to the opponent row. Each move finishes before the
                // next card is handled.
                foreach (PlayableCard card in cards)
                {
                    // Rechecked for each card because earlier moves in this loop yield, and the
                    // board can change in the meantime.
                    if (card == null || card.Dead || card.Slot == null || !card.OnBoard ||
                        !card.gameObject.activeInHierarchy)
                        continue;

                    bool currentlyPlayerSide = !card.OpponentCard;

                    // 如果卡牌已经在正确的一侧，跳过
                    if (currentlyPlayerSide == targetPlayerSide)
                        continue;

                    // 寻找目标阵线的空位
                    CardSlot targetSlot = FindTargetSlot(card, targetPlayerSide);
                    // With no empty slot on the target row, the card stays where it is until a
                    // later check.
                    if (targetSlot == null)
                        continue;

                    // 移动卡牌到对面阵线
                    yield return MoveCard(card, targetSlot);
                }
            }
            finally
            {
                checking = false;
            }
        }

        /// <summary>
        /// 获取所有激活者的机会主义卡牌
        /// </summary>
        private static List<PlayableCard> GetOpportunistCards()
        {
            List<PlayableCard> result = new List<PlayableCard>();

            // 遍历所有存活的 PlayableCard
            PlayableCard[] allCards = Resources.FindObjectsOfTypeAll<PlayableCard>();
            // Resources.FindObjectsOfTypeAll also returns inactive objects, hence the
            // activeInHierarchy, Dead and on-board filters.
            foreach (PlayableCard card in allCards)
            {
                if (card == null || !card.gameObject.activeInHierarchy || card.Dead ||
                    !card.OnBoard || card.Slot == null)
                    continue;
                if (card.GetAbilityStacks(OpportunistAPI.OpportunistAbility) <= 0)
                    continue;

                if (!result.Contains(card))
                    result.Add(card);
            }
            return result;
        }

        /// <summary>
        /// 寻找目标阵线的空位
        /// 优先选择对面的槽位
        /// </summary>
        private static CardSlot FindTargetSlot(PlayableCard card, bool targetPlayerSide)
        {
            if (card == null || card.Slot == null)
                return null;

            // 优先使用对面槽位
            CardSlot mirrorSlot = card.Slot.opposingSlot;
            // The directly opposite slot wins when it lies on the target row and is empty, so the
            // card crosses straight over.
            if (mirrorSlot != null && mirrorSlot.IsPlayerSlot == targetPlayerSide && mirrorSlot.Card == null)
                return mirrorSlot;

            // 找目标阵线的任意空位
            CardSlot[] allSlots = Resources.FindObjectsOfTypeAll<CardSlot>();
            List<CardSlot> emptySlots = new List<CardSlot>();
            foreach (CardSlot slot in allSlots)
            {
                if (slot == null || !slot.gameObject.activeInHierarchy || slot.IsPlayerSlot != targetPlayerSide || slot.Card != null)
                    continue;

                if (!emptySlots.Contains(slot))
                    emptySlots.Add(slot);
            }

            // 优先选最靠左的空位
            emptySlots.Sort((a, b) => a.transform.position.x.CompareTo(b.transform.position.x));
            // The list was sorted by world x in ascending order, so the leftmost slot wins: empty
            // target slots at x = 1.5, -0.5 and 0.5 give the one at -0.5.
            if (emptySlots.Count > 0)
                return emptySlots[0];

            return null;
        }

        /// <summary>
        /// 移动卡牌到目标槽位，并更新所有权
        /// </summary>
        private static IEnumerator MoveCard(PlayableCard card, CardSlot targetSlot)
        {
            // Checked again because the slot may have been filled, or the card killed, since
            // FindTargetSlot ran.
            if (card == null || card.Dead || card.Slot == null || targetSlot == null || targetSlot.Card != null)
                yield break;

            // Read before the move because the ownership set below follows the target slot's side.
            bool targetPlayerSide = targetSlot.IsPlayerSlot;

            // 先移到两个槽位中点的上方
            Vector3 midpoint = (card.Slot.transform.position + targetSlot.transform.position) / 2;
            // Lifts the card to 0.5 above the midpoint between the two slots over 0.1 s, after
            // which AssignCardToSlot carries it into the new slot.
            Tween.Position(card.transform, midpoint + Vector3.up * .5f, 0.1f, 0f, Tween.EaseIn);

            // 使用游戏内置的移动动作
            yield return Singleton<BoardManager>.Instance.AssignCardToSlot(card, targetSlot, 0.1f);

            // 更新所有权（棋盘卡牌）
            if (card != null && !card.Dead)
            {
                // Ownership follows the row: a card placed on a player slot becomes a player card
                // (OpponentCard false), and a card on an opponent slot becomes an opponent card.
                card.SetIsOpponentCard(!targetPlayerSide);
            }
        }

        /// <summary>
        /// 安排一次延迟检查（防止在协程 yield 周期中的竞态）
        /// </summary>
        public static void ScheduleCheck()
        {
            // Skips when a check is already running or no BoardManager exists.
            if (checking || BoardManager.Instance == null)
                return;

            BoardManager.Instance.StartCoroutine(CheckAndMoveAll());
        }

        /// <summary>
        /// 在原始协程完成后延迟检查天平
        /// </summary>
        public static IEnumerator AfterBalanceSequence(IEnumerator original)
        {
            // Steps through the wrapped coroutine and passes each yielded value on, so Unity still
            // waits on its nested work, then runs the check once the coroutine is finished.
            while (original.MoveNext())
            {
                yield return original.Current;
            }

            yield return CheckAndMoveAll();
        }
    }

    public class OpportunistBehaviour : ExtendedAbilityBehaviour
    {
        public override Ability Ability => OpportunistAPI.OpportunistAbility;

        /// <summary>
        /// 卡牌在战场上时，立即检查天平并换边
        /// </summary>
        public override bool RespondsToResolveOnBoard()
        {
            // Responds whenever the card sits in a slot; the check it starts covers every
            // Opportunist card on the board, not only this one.
            return Card != null && Card.Slot != null;
        }

        public override IEnumerator OnResolveOnBoard()
        {
            yield return OpportunistBalanceWatcher.CheckAndMoveAll();
        }
    }
}
