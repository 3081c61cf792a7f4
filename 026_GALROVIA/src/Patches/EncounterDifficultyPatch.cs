/*
 * Postfix on the region's blueprint choice that leaves non-GALROVIA_BATTLE blueprints and fitting
 * ones as the game chose them. A misfit is replaced by a draw seeded from the save file's current
 * random seed. If no candidate exists, the original choice stands.
 */
using System.Collections.Generic;
using DiskCardGame;
using HarmonyLib;
using UnityEngine;

namespace GALROVIA.Patches;

[HarmonyPatch(typeof(RegionData), "GetBlueprintForNode")]
public static class EncounterDifficultyPatch
{
    /// <summary>
    /// This replaces an GALROVIA_BATTLE blueprint whose inclusive range does not cover the node
    /// difficulty. Candidates are every other blueprint of the region, plus GALROVIA_BATTLE
    /// blueprints with met prerequisites whose range covers it.
    /// </summary>
    [HarmonyPostfix]
    public static void Postfix(CardBattleNodeData nodeData, ref EncounterBlueprintData __result, RegionData __instance)
    {
        if (__result == null || nodeData == null || __instance == null)
        {
            return;
        }
        int nodeDifficulty = nodeData.difficulty;
        int modifier = RunState.Run.DifficultyModifier;
        // Only blueprints whose name starts with GALROVIA_BATTLE are ever re-picked.
        if (!__result.name.StartsWith("GALROVIA_BATTLE")) {
            return;
        }
        // The range is inclusive: with min 2 and max 4, difficulty 4 keeps the blueprint and
        // difficulty 5 triggers a re-pick.
        if (nodeDifficulty >= __result.minDifficulty && nodeDifficulty <= __result.maxDifficulty) {
            return;
        }
        List<EncounterBlueprintData> candidates = new List<EncounterBlueprintData>(); 



        foreach (EncounterBlueprintData blueprint in __instance.encounters)
        {
            if (blueprint == null)
            {
                continue;
            }
            // Other blueprints join the candidates with no prerequisite or difficulty check.
            if (!blueprint.name.StartsWith("GALROVIA_BATTLE"))
            {
                candidates.Add(blueprint);
                continue;
            }
            if (!blueprint.PrerequisitesMet())
            {
                continue;
            }
            if (nodeDifficulty >= blueprint.minDifficulty && nodeDifficulty <= blueprint.maxDifficulty)
            {
                candidates.Add(blueprint);
            }
        }
        if (candidates.Count == 0) return;
        // The seed comes from the save file rather than from the node, so the pick does not depend
        // on which node asked.
        __result = candidates[SeededRandom.Range(0, candidates.Count, SaveManager.SaveFile.GetCurrentRandomSeed())];
    }
}
