/*
 * Draws the evolve ability icon with the number of turns still left under a registered rule, and
 * registers those rules from card data. The prefix on CardDisplayer3D.DisplayAbilityIcons reads
 * the Evolve component's private turn counter and swaps in the numbered icon before the icons are
 * drawn. RegisterAll scans the full card list for cards carrying GALROVIA_EvolveFrom. It treats
 * each one as the target of the base it names and writes the rule both into EvolutionAPI and into
 * the base card's own evolve parameters.
 */
using System.Reflection;
using HarmonyLib;
using UnityEngine;
using DiskCardGame;
using InscryptionAPI.Card;

namespace GALROVIA.Evolution
{
    /// <summary>
    /// 按自定义进化回合数显示剩余回合的进化图标
    /// </summary>
    [HarmonyPatch]
    public static class EvolutionInitialIconPatch
    {
        /// <summary>
        /// Harmony calls TargetMethod to find the patched method by its name.
        /// </summary>
        private static MethodBase TargetMethod()
        {
            return AccessTools.Method(typeof(CardDisplayer3D), "DisplayAbilityIcons");
        }

        [HarmonyPrefix]
        public static void Prefix(CardRenderInfo renderInfo, PlayableCard playableCard)
        {
            if (renderInfo == null || playableCard == null || playableCard.Info == null) return;

            string cardName = playableCard.Info.name;
            if (!EvolutionAPI.TryGetEvolution(cardName, out _)) return;

            Evolve evolve = playableCard.GetComponent<Evolve>();
            if (evolve == null) return;

            int turns = EvolutionAPI.GetEvolutionTurns(cardName);
            if (turns < 1) turns = 1;

            int turnsInPlay = Traverse.Create(evolve).Field("numTurnsInPlay").GetValue<int>();
            // Example: a rule of 3 turns with 1 turn already in play gives 2 and loads
            // ability_evolve_2; once the turns in play reach the rule, the value stays at 1.
            int remaining = Mathf.Max(1, turns - turnsInPlay);
            Texture icon = ResourceBank.Get<Texture>("Art/Cards/AbilityIcons/ability_evolve_" + remaining);
            renderInfo.OverrideAbilityIcon(Ability.Evolve, icon);
        }
    }

    /// <summary>
    /// 自动注册并同步所有的带有进化附加参数的自定义卡牌
    /// </summary>
    public static class EvolutionManager
    {
        public static void RegisterAll()
        {
            // The card marked with GALROVIA_EvolveFrom is the target, and the card it names is the
            // base. If two targets name the same base, the later one in the list wins.
            if (CardManager.AllCardsCopy == null) return;

            foreach (var card in CardManager.AllCardsCopy)
            {
                if (card == null) continue;

                // 1. 读取进化附加参数 GALROVIA_EvolveFrom
                string evolveFrom = card.GetExtendedProperty("GALROVIA_EvolveFrom");
                if (string.IsNullOrEmpty(evolveFrom))
                {
                    continue;
                }

                // 2. 查找进化原始基础卡牌
                CardInfo baseCard = CardManager.AllCardsCopy.Find(x => x != null && x.name == evolveFrom);
                if (baseCard == null)
                {
                    // A missing base is only logged, and that target gets no rule.
                    Debug.LogWarning($"[GALROVIA Evolution] Base card not found: {evolveFrom}");
                    continue;
                }

                // 3. 读取进化回合数 GALROVIA_EvolveTurns，默认为 1
                int turns = 1;
                string turnsStr = card.GetExtendedProperty("GALROVIA_EvolveTurns");
                // A missing or non-numeric value keeps the default of 1; a parsed 0 or negative
                // number is stored as it is and raised to 1 only where the patches read it.
                if (int.TryParse(turnsStr, out int parsedTurns))
                {
                    turns = parsedTurns;
                }

                // 4. 读取进化后触发的专属对话 GALROVIA_EvolveDialogue
                string dialogue = card.GetExtendedProperty("GALROVIA_EvolveDialogue");

                // 5. 注册进化
                EvolutionAPI.AddEvolution(baseCard.name, card.name, turns, dialogue);

                // 6. 更新基础卡牌的进化参数
                baseCard.SetEvolve(card, turns);
                if (baseCard.evolveParams != null)
                {
                    baseCard.evolveParams.turnsToEvolve = turns;
                }
            }
        }
    }
}
