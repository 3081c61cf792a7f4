/*
 * Makes the game's Evolve ability follow the rules in EvolutionAPI. One prefix replaces
 * GetTransformCardInfo's result with a clone of the registered target. It falls back to the game's
 * own choice when there is no rule or when the target name is not found. One postfix wraps the
 * OnUpkeep coroutine so that each step runs while the card's evolveParams carry the registered
 * turn count.
 */
using System.Collections;
using HarmonyLib;
using UnityEngine;
using DiskCardGame;

namespace GALROVIA.Evolution
{
    /// <summary>
    /// 修复进化目标卡牌优先级
    /// 优先使用已注册的进化目标卡牌
    /// </summary>
    [HarmonyPatch(typeof(Evolve), "GetTransformCardInfo")]
    public static class EvolutionPriorityPatch
    {
        [HarmonyPrefix]
        public static bool Prefix(Evolve __instance, ref CardInfo __result)
        {
            // The Card property is reached through Traverse by name; a missing card lets the
            // original method run.
            PlayableCard card = Traverse.Create(__instance).Property("Card").GetValue<PlayableCard>();
            if (card == null || card.Info == null) return true;

            CardInfo cardInfo = card.Info;
            if (EvolutionAPI.TryGetEvolution(cardInfo.name, out string evolutionName))
            {
                CardInfo transformCard = CardLoader.GetCardByName(evolutionName);
                if (transformCard == null)
                {
                    return true;
                }

                // Returning false skips the original method, so this clone becomes the result.
                __result = transformCard.Clone() as CardInfo;
                return false;
            }

            return true;
        }
    }

    /// <summary>
    /// 热更新进化回合数
    /// 拦截 OnUpkeep
    /// </summary>
    [HarmonyPatch(typeof(Evolve), "OnUpkeep")]
    public static class EvolutionTurnsPatch
    {
        [HarmonyPostfix]
        public static void Postfix(Evolve __instance, ref IEnumerator __result)
        {
            if (__instance == null || __result == null) return;

            PlayableCard card = Traverse.Create(__instance).Property("Card").GetValue<PlayableCard>();
            if (card == null || card.Info == null) return;

            string name = card.Info.name;
            if (EvolutionAPI.TryGetEvolution(name, out _))
            {
                int turns = EvolutionAPI.GetEvolutionTurns(name);
                if (turns < 1) turns = 1;
                // The wrapper replaces the coroutine the game will run, so every later step passes
                // through it.
                __result = new EvolutionTurnsEnumerator(__result, card.Info, turns);
            }
        }

        private class EvolutionTurnsEnumerator : IEnumerator
        {
            private readonly IEnumerator original;
            private readonly CardInfo cardInfo;
            private readonly int turns;

            public EvolutionTurnsEnumerator(IEnumerator original, CardInfo cardInfo, int turns)
            {
                this.original = original;
                this.cardInfo = cardInfo;
                this.turns = turns;
            }

            public object Current => original.Current;

            public bool MoveNext()
            {
                // Only one MoveNext call runs under the swap. The original code sees turnsToEvolve
                // equal to the rule, for example 3, along with the old evolution target. The
                // finally block then puts back the previous parameters, even null, before control
                // returns to the game.
                EvolveParams oldParams = cardInfo.evolveParams;
                try
                {
                    cardInfo.evolveParams = new EvolveParams
                    {
                        evolution = oldParams?.evolution,
                        turnsToEvolve = turns
                    };
                    return original.MoveNext();
                }
                finally
                {
                    cardInfo.evolveParams = oldParams;
                }
            }

            public void Reset() => original.Reset();
        }
    }
}
