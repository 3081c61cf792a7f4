/*
 * Tracks each card's extra attacks in two pools: temporary ones, spent when an attack begins, and
 * stored ones, which stay. An entry is created on first lookup, even by a read. A card with the
 * WolfAndJackal ability has every added amount counted twice.
 */
using System.Collections.Generic;
using DiskCardGame;
using GALROVIA.WolfJackal;

namespace GALROVIA.Combat
{
    // 额外攻击记录
	public class CardExtraAttackData
	{
		public int Temporary = 0;

		public int Stored = 0;
	}

	public static class ExtraAttackState
	{
		private static CardExtraAttackData Get(
			PlayableCard card)
		{
			// A null card yields null, which each public method turns into a no-op or a zero.
			if (card == null)
				return null;

			if (!data.ContainsKey(card))
				data[card] = new CardExtraAttackData();

			return data[card];
		}

		public static void AddTemporary(
			PlayableCard card,
			int amount)
		{
			CardExtraAttackData info = Get(card);

			if (info == null || amount <= 0)
				return;

            info.Temporary += amount;

            // For a WolfAndJackal card the amount is added a second time, so AddTemporary(card, 2)
            // raises Temporary by 4; the flag is set only around that second addition.
            if (wolfProcessing || !card.HasAbility(WolfAndJackalAPI.ability.Id))
                return;

            wolfProcessing = true;
            try
            {
                info.Temporary += amount;
            }
            finally
            {
                wolfProcessing = false;
            }
		}

		public static void AddStored(
			PlayableCard card,
			int amount)
		{
			CardExtraAttackData info = Get(card);

			if (info == null || amount <= 0)
				return;

            info.Stored += amount;

            if (wolfProcessing || !card.HasAbility(WolfAndJackalAPI.ability.Id))
                return;

            wolfProcessing = true;
            try
            {
                info.Stored += amount;
            }
            finally
            {
                wolfProcessing = false;
            }
		}

		// 在攻击开始时取得全部额外攻击
		public static int TakeForAttack(
			PlayableCard card)
		{
			CardExtraAttackData info = Get(card);

			if (info == null)
				return 0;

			int total =
				info.Temporary
				+ info.Stored;

			// Only Temporary is reset. With Temporary 1 and Stored 2 this returns 3, and later
			// attacks still receive the 2 stored attacks.
			info.Temporary = 0;

			return total;
		}

		// 只读取总额
		public static int GetTotal(
			PlayableCard card)
		{
			CardExtraAttackData info = Get(card);

			if (info == null)
				return 0;

			return
				info.Temporary
				+ info.Stored;
		}

		private static
			Dictionary
				<
					PlayableCard,
					CardExtraAttackData
				>
				data =
					new Dictionary
					<
						PlayableCard,
						CardExtraAttackData
					>();
        private static bool wolfProcessing = false;
    }
}
