// Stand-in for the modding library's encounters: new battle blueprints, their cards by difficulty band,
// turns, dominant tribes and difficulty range.
using System.Collections.Generic;
using System.Linq;
using DiskCardGame;
using UnityEngine;

namespace InscryptionAPI.Encounters
{
    public static partial class EncounterManager
    {
        public static List<EncounterBlueprintData> NewEncounters { get; } = new List<EncounterBlueprintData>();

        public static EncounterBlueprintData New(string name)
        {
            var blueprint = ScriptableObject.CreateInstance<EncounterBlueprintData>();
            blueprint.name = name;
            NewEncounters.Add(blueprint);
            return blueprint;
        }

        /// <summary>A card of a turn, played at the battle difficulties minDifficulty..maxDifficulty.</summary>
        public static EncounterBlueprintData.CardBlueprint NewCardBlueprint(string cardName, int randomReplaceChance = 0, bool difficultyReplace = false,
            int difficultyReq = 0, CardInfo replacement = null, int minDifficulty = 0, int maxDifficulty = 1000) =>
            new EncounterBlueprintData.CardBlueprint { cardName = cardName, minDifficulty = minDifficulty, maxDifficulty = maxDifficulty };

        public static List<EncounterBlueprintData.CardBlueprint> CreateTurn(params EncounterBlueprintData.CardBlueprint[] cards) => cards.ToList();

        /// <summary>
        /// In this stub each name becomes a blueprint that keeps only the name and the default
        /// 0..1000 difficulty range; the library's NewCardBlueprint also sets the replacement
        /// chance, difficulty replacement and replacement card.
        /// </summary>
        public static List<EncounterBlueprintData.CardBlueprint> CreateTurn(params string[] cardNames) => cardNames.Select(n => NewCardBlueprint(n)).ToList();
    }

    public static partial class EncounterExtensions
    {
        public static EncounterBlueprintData AddTurns(this EncounterBlueprintData blueprint, params List<EncounterBlueprintData.CardBlueprint>[] turns)
        {
            blueprint.turns.AddRange(turns);
            return blueprint;
        }

        public static EncounterBlueprintData AddDominantTribes(this EncounterBlueprintData blueprint, params Tribe[] tribes)
        {
            blueprint.dominantTribes.AddRange(tribes);
            return blueprint;
        }

        public static EncounterBlueprintData SetDifficulty(this EncounterBlueprintData blueprint, int min, int max)
        {
            blueprint.minDifficulty = min;
            blueprint.maxDifficulty = max;
            return blueprint;
        }
    }
}
