/*
 * The Postfix wraps the placement coroutine, replays it, and after a 0.05 second delay passes only
 * living player-side cards into CheckFusion. CheckFusion scans the player's slots and keeps the
 * first FieldMouse, RatKing and PackRat it finds. It fuses them only when the card just placed is
 * one of those three. The static transforming flag is held for the whole fusion, so any placement
 * that finishes while it runs returns without checking.
 */
using System.Collections;
using DiskCardGame;
using HarmonyLib;
using UnityEngine;

namespace GALROVIA.CardTraits
{
    // 鼠皇帝合体监听：
    // 老鼠 + 鼠王 + 鼠崽 同时在玩家场上时，转化为鼠皇帝。
    //
    // 这是卡牌特化效果：只对指定三种牌合体。
    //
    // 触发时机：
    // 卡牌放置完成之后，通过 BoardManager.AssignCardToSlot 的协程后置触发。
    //
    // 指定卡名：老鼠 = FieldMouse，鼠王 = RatKing，鼠崽 = PackRat，鼠皇帝 = GALROVIA_RAT_EMPEROR
    //
    // 合体时播放对话，台词 = "No... they've already overrun everything."
    // dialogueId = GALROVIA_RAT_EMPEROR_DIALOGUE
    //
    // 合体流程：素材卡原地播放退场动画后销毁，
    // 等待 0.2 秒后在最后放置的卡牌所在槽位生成鼠皇帝，并登记到 CarnivalMasterFusionManager。
    [HarmonyPatch(typeof(BoardManager), nameof(BoardManager.AssignCardToSlot))]
    public static class RatEmperorFusionPatch
    {
        /// <summary>
        /// Set only while CheckFusion's fusion sequence runs; both Postfix and CheckFusion test it,
        /// so a second fusion cannot start mid-animation.
        /// </summary>
        private static bool transforming = false;

        // 鼠皇帝合体规则配置：
        private const string FieldMouseName = "FieldMouse";
        private const string RatKingName = "RatKing";
        private const string PackRatName = "PackRat";
        private const string ResultCardName = "GALROVIA_RAT_EMPEROR";

        private const string DialogueID = "GALROVIA_RAT_EMPEROR_DIALOGUE";
        private const string Dialogue = "No... they've already overrun everything.";

        // AssignCardToSlot 是协程方法。
        // Harmony Postfix 不会自动等待原方法协程，所以这里转发原协程并在完成后继续判定。
        public static IEnumerator Postfix(IEnumerator __result, PlayableCard card)
        {
            while (__result.MoveNext())
            {
                yield return __result.Current;
            }

            // 短延迟，确保卡牌已经进入槽位、RenderInfo、OnBoard 状态都稳定。
            yield return new WaitForSeconds(0.05f);

            // Tested after the delay, so a fusion that started during the delay also blocks this
            // check.
            if (transforming)
            {
                yield break;
            }

            if (card == null || card.Dead || card.Info == null)
            {
                yield break;
            }

            if (!card.OnBoard)
            {
                yield break;
            }

            // 只计玩家方场上卡。敌方放置不应触发玩家合体。
            if (card.OpponentCard)
            {
                yield break;
            }

            if (card.Slot == null)
            {
                yield break;
            }

            // A second player-side guard, separate from OpponentCard, that tests the slot itself.
            if (!card.Slot.IsPlayerSlot)
            {
                yield break;
            }

            yield return CheckFusion(card);
        }

        private static IEnumerator CheckFusion(PlayableCard lastPlacedCard)
        {
            if (transforming)
            {
                yield break;
            }

            if (lastPlacedCard == null || !lastPlacedCard.OnBoard || lastPlacedCard.Info == null)
            {
                yield break;
            }

            // Only placements of one of the three ingredient cards go on to scan the board.
            string lastName = lastPlacedCard.Info.name;
            if (lastName != FieldMouseName && lastName != RatKingName && lastName != PackRatName)
            {
                yield break;
            }

            BoardManager board = Singleton<BoardManager>.Instance;
            if (board == null)
            {
                yield break;
            }

            PlayableCard fieldMouse = null;
            PlayableCard ratKing = null;
            PlayableCard packRat = null;

            // Slots are walked in order and only the first living card of each name is kept; with
            // two FieldMice on board, the one in the earlier slot is used and the other stays.
            foreach (CardSlot slot in board.GetSlots(true))
            {
                if (slot == null || slot.Card == null || slot.Card.Dead || slot.Card.Info == null)
                {
                    continue;
                }

                PlayableCard current = slot.Card;
                string cardName = current.Info.name;

                switch (cardName)
                {
                    case FieldMouseName:
                        if (fieldMouse == null)
                        {
                            fieldMouse = current;
                        }
                        break;

                    case RatKingName:
                        if (ratKing == null)
                        {
                            ratKing = current;
                        }
                        break;

                    case PackRatName:
                        if (packRat == null)
                        {
                            packRat = current;
                        }
                        break;
                }
            }

            // All three must be present at the same time; a second copy of one card cannot stand
            // in for a missing one.
            if (fieldMouse == null || ratKing == null || packRat == null)
            {
                yield break;
            }

            // 必须是这次刚放下的那张参与合体，避免某一次无关放置时误触发。
            if (lastPlacedCard != fieldMouse && lastPlacedCard != ratKing && lastPlacedCard != packRat)
            {
                // E.g. with all three already on board, placing a second RatKing into a later slot
                // stops here, because the scan kept the first RatKing.
                yield break;
            }

            // Looked up before any card is touched, so a missing result card only logs and leaves
            // the board unchanged.
            CardInfo result = CardLoader.GetCardByName(ResultCardName);
            if (result == null)
            {
                Debug.LogError("[RatEmperorFusion] 找不到卡牌：" + ResultCardName);
                yield break;
            }

            // The result appears where the last placed card stands, e.g. placing PackRat into a
            // slot spawns the emperor in that same slot.
            CardSlot spawnSlot = lastPlacedCard.Slot;
            if (spawnSlot == null)
            {
                yield break;
            }

            // Set before the first yield, so re-entry is blocked for the dialogue, the animations
            // and the spawn.
            transforming = true;
            try
            {
                // 先说台词，再退场，避免台词因为卡牌立即消失而被截断。
                yield return CardTraitDialogueManager.TryTrigger(DialogueID, RatEmperorFusionPatch.Dialogue);

                // All three 0.5 second exit animations start together; the 0.6 second wait lets
                // them finish before the objects are destroyed.
                fieldMouse.Anim.ExitBoard(0.5f, Vector3.zero);
                ratKing.Anim.ExitBoard(0.5f, Vector3.zero);
                packRat.Anim.ExitBoard(0.5f, Vector3.zero);

                yield return new WaitForSeconds(0.6f);

                // 在生成鼠皇帝前清空槽位引用，避免新卡落位时旧槽数据干扰。
                ClearSlot(fieldMouse);
                ClearSlot(ratKing);
                ClearSlot(packRat);

                // The GameObjects are destroyed directly, not through Die, so the ingredients
                // leave the board without a death call.
                Object.Destroy(fieldMouse.gameObject);
                Object.Destroy(ratKing.gameObject);
                Object.Destroy(packRat.gameObject);

                yield return new WaitForSeconds(0.2f);

                // 直接在槽位生成鼠皇帝。
                yield return Singleton<BoardManager>.Instance.CreateCardInSlot(result, spawnSlot, 0.1f, true);

                // Registers the result CardInfo, not the PlayableCard just spawned.
                CarnivalMasterFusionManager.AddCard(result);
            }
            finally
            {
                // The finally clears the flag even if a step throws, so later placements can fuse
                // again.
                transforming = false;
            }
        }

        /// <summary>
        /// Detaches a card from its slot; the slot's reference is cleared only if it still points
        /// at this card, so a slot that already holds another card is left alone.
        /// </summary>
        private static void ClearSlot(PlayableCard card)
        {
            if (card == null)
            {
                return;
            }

            CardSlot slot = card.Slot;
            if (slot != null && slot.Card == card)
            {
                slot.Card = null;
            }

            card.Slot = null;
        }
    }
}
