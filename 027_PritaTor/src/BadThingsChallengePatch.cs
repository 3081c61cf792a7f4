using System;
using System.Collections.Generic;
using System.Linq;
using DiskCardGame;
using HarmonyLib;
using UnityEngine;

namespace PritaTor
{
    // New Game starter deck setup.
    [HarmonyPatch(typeof(AscensionSaveData), nameof(AscensionSaveData.NewRun))]
    public static class BadThingsChallengePatch
    {
        /// <summary>
        /// The replacement card name; cards with this name are never picked for replacement.
        /// </summary>
        private const string BrokenPeltName = "GALROVIA_BROKEN_PELT";

        /// <summary>
        /// A prefix, so the starter deck is changed before NewRun uses it.
        /// </summary>
        [HarmonyPrefix]
        private static void Prefix(List<CardInfo> starterDeck)
        {
            if (!SaveFile.IsAscension)
            {
                return;
            }

            if (starterDeck == null || starterDeck.Count == 0)
            {
                return;
            }

            int count = AscensionSaveData.Data.GetNumChallengesOfTypeActive(
                ChallengeRegistry.BadThingsChallengeType
            );

            if (count <= 0)
            {
                return;
            }

            // All replaced slots share this one CardInfo instance.
            CardInfo replacement = CardLoader.GetCardByName(BrokenPeltName);

            // Terrain cards and existing broken pelts are never replaced.
            List<CardInfo> candidates = starterDeck
                .Where(card => card != null)
                .Where(card => !card.HasTrait(Trait.Terrain))
                .Where(card => card.name != BrokenPeltName)
                .ToList();

            if (candidates.Count == 0)
            {
                return;
            }

            // Each active copy of the challenge replaces one card, capped by the number of
            // candidates; for example, 3 copies with 2 candidates replace 2 cards.
            int actualCount = Math.Min(count, candidates.Count);

            for (int i = 0; i < actualCount; i++)
            {
                int index = UnityEngine.Random.Range(0, candidates.Count);
                CardInfo chosen = candidates[index];

                if (chosen == null)
                {
                    continue;
                }

                // Replace the actual object in the deck by reference.
                // Using names first can replace the wrong card when the deck contains multiple
                // cards with the same name and effect, for example multiple Geese.
                int replaceIndex = starterDeck.IndexOf(chosen);
                if (replaceIndex < 0)
                {
                    continue;
                }

                starterDeck[replaceIndex] = replacement;

                // Avoid replacing the same selected card twice if it appears multiple times.
                candidates.RemoveAt(index);
            }
        }
    }
}
