/*
 * Swaps the current region's terrain list for the length of BuildTerrainCondition, then checks the
 * sides the game placed cards on. The prefix removes cards that opt in as custom terrain. It then
 * adds each loaded card that opts in, has the Terrain trait, has a valid side, and has a
 * difficulty range covering the encounter difficulty. That difficulty comes from
 * CustomTerrainDifficultyContextPatch when it is set. The postfix replaces custom cards placed on
 * a side they do not allow with vanilla terrain, then always puts the original list back.
 */
using HarmonyLib;
using DiskCardGame;
using InscryptionAPI.Card;
using System;
using System.Collections.Generic;
using GALROVIA.Boons;
using UnityEngine;

namespace GALROVIA.Patches
{
    /// <summary>
    /// Priority.First puts this prefix ahead of other patches on the same method, so they see the
    /// modified pool.
    /// </summary>
    [HarmonyPatch(typeof(EncounterBuilder), "BuildTerrainCondition")]
    [HarmonyPriority(Priority.First)]
    public static class CustomTerrainPoolPatch
    {
        /// <summary>
        /// The card opts in only when this extended property equals "true", ignoring case.
        /// </summary>
        private const string ENABLE_PROPERTY = "GALROVIA_CanAppearAsTerrain";
        /// <summary>
        /// Holds an inclusive "min,max" range, for example "2,5".
        /// </summary>
        private const string DIFFICULTY_PROPERTY = "GALROVIA_TerrainDifficulty";
        /// <summary>
        /// Holds Both, Player or Opponent, ignoring case; a blank or missing value counts as Both.
        /// </summary>
        private const string SIDE_PROPERTY = "GALROVIA_TerrainSide";

        [HarmonyPrefix]
        public static void Prefix(
            bool reachTerrainOnPlayerSide,
            int randomSeed,
            ref TerrainPoolState __state)
        {
            // State is always created so the postfix gets an object, but Region stays null when
            // there is no region, and the postfix then skips all work.
            __state = new TerrainPoolState();

            RegionData region = RunState.CurrentMapRegion;
            if (region == null || region.terrainCards == null)
            {
                return;
            }

            __state.Region = region;
            // This copy, taken before any edit, is what the postfix restores and what vanilla
            // fallbacks are drawn from.
            __state.OriginalCards = new List<CardInfo>(region.terrainCards);
            GalroViaBoons.SetTerrainPool(region.terrainCards);

            __state.RandomSeed = randomSeed;

            if (CustomTerrainDifficultyContextPatch.HasDifficulty)
            {
                __state.Difficulty = CustomTerrainDifficultyContextPatch.CurrentDifficulty;
            }
            else
            {
                // Without a value from the Build context, this rebuilds the same sum from the
                // active battle node and the run modifier, each defaulting to 0 when absent.
                int fallbackDifficulty = 0;
                if (TurnManager.Instance != null && TurnManager.Instance.BattleNodeData != null)
                {
                    fallbackDifficulty = TurnManager.Instance.BattleNodeData.difficulty;
                }

                if (RunState.Run != null)
                {
                    fallbackDifficulty += RunState.Run.DifficultyModifier;
                }

                __state.Difficulty = fallbackDifficulty;
            }

            IReadOnlyList<CardInfo> allCards = ScriptableObjectLoader<CardInfo>.AllData;
            if (allCards == null)
            {
                // Region is already recorded, so the postfix still restores the list, which is
                // unchanged at this point.
                return;
            }

            // Opt-in cards already in the region list are removed, so only those that pass this
            // encounter's difficulty and side checks come back. Null entries are kept.
            region.terrainCards.RemoveAll(delegate(CardInfo card)
            {
                if (card == null)
                {
                    return false;
                }

                return IsEnabledCustomTerrain(card);
            });

            foreach (CardInfo card in allCards)
            {
                if (card == null)
                {
                    continue;
                }

                if (!IsEnabledCustomTerrain(card))
                {
                    continue;
                }

                if (!IsDifficultyAllowed(card, __state.Difficulty))
                {
                    continue;
                }

                // For example, " player " is trimmed to "player", which IsValidSide accepts
                // because the comparison ignores case.
                string side = card.GetExtendedProperty(SIDE_PROPERTY);
                if (string.IsNullOrWhiteSpace(side))
                {
                    side = "Both";
                }

                side = side.Trim();

                if (!IsValidSide(side))
                {
                    continue;
                }

                if (card.traits == null || !card.traits.Contains(Trait.Terrain))
                {
                    continue;
                }

                // The side is recorded before the duplicate check, so a card that was already
                // listed still has its side rule applied. It is keyed by name, so a later card
                // with the same name overwrites the entry.
                __state.CustomSides[card.name] = side;

                // Duplicates are detected by name, not by reference.
                bool alreadyExists = region.terrainCards.Exists(delegate(CardInfo existing)
                {
                    return existing != null && existing.name == card.name;
                });

                if (alreadyExists)
                {
                    continue;
                }

                region.terrainCards.Add(card);
                __state.Modified = true;
            }

            GalroViaBoons.SetTerrainPool(region.terrainCards);
        }

        [HarmonyPostfix]
        public static void Postfix(
            ref EncounterData.StartCondition __result,
            bool reachTerrainOnPlayerSide,
            TerrainPoolState __state)
        {
            if (__state == null || __state.Region == null)
            {
                return;
            }

            try
            {
                if (__result == null)
                {
                    return;
                }

                FilterWrongSideCards(
                    __result.cardsInPlayerSlots,
                    "Player",
                    __state,
                    reachTerrainOnPlayerSide);

                FilterWrongSideCards(
                    __result.cardsInOpponentSlots,
                    "Opponent",
                    __state,
                    reachTerrainOnPlayerSide);
            }
            finally
            {
                // Clearing and refilling the same list object, rather than assigning a new one,
                // keeps every holder of region.terrainCards pointing at the restored contents.
                // Because this sits in a finally block, it also runs on the early return and if
                // filtering throws.
                __state.Region.terrainCards.Clear();
                __state.Region.terrainCards.AddRange(__state.OriginalCards);
            }
        }

        private static bool IsEnabledCustomTerrain(CardInfo card)
        {
            string value = card.GetExtendedProperty(ENABLE_PROPERTY);
            return string.Equals(value, "true", StringComparison.OrdinalIgnoreCase);
        }

        private static bool IsValidSide(string side)
        {
            return side.Equals("Both", StringComparison.OrdinalIgnoreCase)
                || side.Equals("Player", StringComparison.OrdinalIgnoreCase)
                || side.Equals("Opponent", StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Worked cases: "2, 5" allows difficulties 2 through 5, so 5 passes and 6 fails. "5,2",
        /// "3", non-numbers and a missing value all fail, so an opt-in card without a valid range
        /// never enters the pool.
        /// </summary>
        private static bool IsDifficultyAllowed(CardInfo card, int difficulty)
        {
            string rawValue = card.GetExtendedProperty(DIFFICULTY_PROPERTY);
            if (string.IsNullOrWhiteSpace(rawValue))
            {
                return false;
            }

            string[] parts = rawValue.Split(',');
            if (parts.Length != 2)
            {
                return false;
            }

            int minimum;
            if (!int.TryParse(parts[0].Trim(), out minimum))
            {
                return false;
            }

            int maximum;
            if (!int.TryParse(parts[1].Trim(), out maximum))
            {
                return false;
            }

            if (minimum > maximum)
            {
                return false;
            }

            return difficulty >= minimum && difficulty <= maximum;
        }

        /// <summary>
        /// Edits the slot array in place. Only cards whose names were recorded in CustomSides are
        /// checked; vanilla cards are left alone.
        /// </summary>
        private static void FilterWrongSideCards(
            CardInfo[] slots,
            string actualSide,
            TerrainPoolState state,
            bool reachTerrainOnPlayerSide)
        {
            if (slots == null)
            {
                return;
            }

            for (int i = 0; i < slots.Length; i++)
            {
                CardInfo card = slots[i];
                if (card == null)
                {
                    continue;
                }

                string side;
                if (!state.CustomSides.TryGetValue(card.name, out side))
                {
                    continue;
                }

                if (side.Equals("Both", StringComparison.OrdinalIgnoreCase))
                {
                    continue;
                }

                if (side.Equals(actualSide, StringComparison.OrdinalIgnoreCase))
                {
                    continue;
                }

                // For example, a card marked Opponent found in player slot 2 is swapped out here.
                // The replacement can be null when no vanilla terrain qualifies, which leaves the
                // slot empty.
                slots[i] = GetVanillaFallback(
                    actualSide,
                    i,
                    slots.Length,
                    state,
                    reachTerrainOnPlayerSide);
            }
        }

        private static CardInfo GetVanillaFallback(
            string actualSide,
            int slotIndex,
            int slotCount,
            TerrainPoolState state,
            bool reachTerrainOnPlayerSide)
        {
            // When reach terrain is required on the player side, the first non-custom Reach card
            // in the original list is used. If there is none, the card named "Tree" is loaded.
            if (actualSide == "Player" && reachTerrainOnPlayerSide)
            {
                CardInfo forcedTree = state.OriginalCards.Find(delegate(CardInfo card)
                {
                    return card != null
                        && !IsEnabledCustomTerrain(card)
                        && card.HasAbility(Ability.Reach);
                });

                if (forcedTree != null)
                {
                    return CardLoader.GetCardByName(forcedTree.name);
                }

                return CardLoader.GetCardByName("Tree");
            }

            List<CardInfo> vanillaPool = new List<CardInfo>();

            foreach (CardInfo card in state.OriginalCards)
            {
                if (card == null)
                {
                    continue;
                }

                if (IsEnabledCustomTerrain(card))
                {
                    continue;
                }

                if (card.traits == null || !card.traits.Contains(Trait.Terrain))
                {
                    continue;
                }

                // Only vanilla terrain the player has unlocked is eligible, so the fallback never
                // shows locked cards.
                if (!ConceptProgressionTree.Tree.CardUnlocked(card, true))
                {
                    continue;
                }

                vanillaPool.Add(card);
            }

            if (vanillaPool.Count == 0)
            {
                return null;
            }

            // For example, seed 100 in slot 1 of 4 slots gives 105. Different slots get different
            // seeds, and the same inputs always give the same seed.
            int seed = state.RandomSeed + slotIndex + slotCount;
            int index = SeededRandom.Range(0, vanillaPool.Count, seed);

            return CardLoader.GetCardByName(vanillaPool[index].name);
        }

        /// <summary>
        /// Carries data from the prefix to the postfix through Harmony's __state parameter.
        /// </summary>
        public class TerrainPoolState
        {
            public RegionData Region;
            public List<CardInfo> OriginalCards = new List<CardInfo>();
            public Dictionary<string, string> CustomSides = new Dictionary<string, string>();
            public int Difficulty;
            public int RandomSeed;
            public bool Modified;
        }
    }
}
