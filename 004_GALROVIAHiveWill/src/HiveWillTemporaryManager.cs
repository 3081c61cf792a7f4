/*
 * Tracks the card infos that received Hive Will display mods. When Clear is called at combat end,
 * it removes every mod with the GALROVIA_HIVEWILL singleton id from those infos and then empties
 * the list.
 */
using DiskCardGame;
using System.Collections.Generic;
using UnityEngine;

namespace GALROVIA.HiveWill
{
	public static class HiveWillTemporaryManager
	{
		private static List<CardInfo> Cards = new List<CardInfo>();

		public static void Register(PlayableCard card)
		{
			if (card == null || card.Info == null)
				return;

			Debug.Log("HiveWill Register CardInfo = " + card.Info.name);

			// Each info is stored once, so repeated merges onto the same card are still cleared a
			// single time.
			if (!Cards.Contains(card.Info))
			{
				Cards.Add(card.Info);
			}
		}

		public static void Clear()
		{
			Debug.Log(
				"HiveWill Clear Start Count = "
				+ Cards.Count
			);

			foreach (CardInfo info in Cards)
			{
				if (info == null)
					continue;

				Debug.Log("HiveWill Clearing CardInfo = " + info.name);

				int beforeDisplayCount = info.Mods.Count;

				info.Mods.RemoveAll(
					x =>
						x.singletonId == "GALROVIA_HIVEWILL"
				);

				int afterDisplayCount = info.Mods.Count;

				Debug.Log("HiveWill Remove Display Mods: " + (beforeDisplayCount - afterDisplayCount));
			}

			Cards.Clear();

			Debug.Log("HiveWill Clear Finished");
		}
	}
}
