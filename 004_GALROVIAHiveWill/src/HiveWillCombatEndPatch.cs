/*
 * Runs after TurnManager's GameEnded setter. When the value is set to true, it removes the display
 * mods recorded by HiveWillTemporaryManager; false does nothing.
 */
using DiskCardGame;
using HarmonyLib;
using UnityEngine;

namespace GALROVIA.HiveWill
{
	[HarmonyPatch(typeof(TurnManager), "set_GameEnded")]
	public static class HiveWillCombatEndPatch
	{
		public static void Postfix(bool value)
		{
			if (!value)
				return;

			Debug.Log("HiveWill Combat End Clear Trigger");

			HiveWillTemporaryManager.Clear();
		}
	}
}
