/*
 * Reacts to kills made by the sigil's holder: after the trigger sequence it repeats up to five
 * times, each time picking one random live card on the holder's opposing side, adding one Gluttony
 * stack and waiting for the small-sigil rules to run, then marks the ability as learned.
 */
using System.Collections;
using System.Collections.Generic;
using DiskCardGame;
using UnityEngine;
using GALROVIA.SmallSigils;

namespace GALROVIA.GreedSin
{
	public class GreedSinBehaviour : AbilityBehaviour
	{
		public override DiskCardGame.Ability Ability => GreedSinAPI.ability.Id;

		public override bool RespondsToOtherCardDie(PlayableCard card, CardSlot deathSlot, bool fromCombat, PlayableCard killer)
		{
			return killer == Card; // 自分が倒した時のみ
		}

		public override IEnumerator OnOtherCardDie(PlayableCard card, CardSlot deathSlot, bool fromCombat, PlayableCard killer)
		{
			yield return base.PreSuccessfulTriggerSequence();

			// 最大5回ループ（対象がいなくなったら終了）
			for (int loop = 0; loop < 5; loop++)
			{
				// 毎周期、最新の対象リストを取得
				List<PlayableCard> targets = new List<PlayableCard>();
				if (Singleton<BoardManager>.Instance != null)
				{
					List<CardSlot> slots = Singleton<BoardManager>.Instance.GetSlots(Card.OpponentCard);
					foreach (CardSlot slot in slots)
					{
						if (slot == null || slot.Card == null || slot.Card.Dead) continue;
						targets.Add(slot.Card);
					}
				}

				if (targets.Count == 0) break;

				// 1体のみをランダムに選択
				PlayableCard target = targets[UnityEngine.Random.Range(0, targets.Count)];
				if (target == null || target.Dead) continue;

				SmallSigilManager.AddStacks(target, SmallSigilType.Gluttony, 1);
				// Waiting here lets the stack's effects settle before the next pass rebuilds the
				// target list, which is why that list skips dead cards.
				yield return SmallSigilRuleManager.ProcessAndWait(target);

				yield return new WaitForSeconds(0.1f); // 少し間隔
			}

			yield return base.LearnAbility(0.25f);
		}
	}
}
