// Stand-in for the card game's battles built from encounters: the blueprint of a battle (its turns of
// cards, each for a band of difficulty), the battle node of the map, the encounter built for it (the
// opponent's turn plan and the terrain), and the opponent playing that plan and offering surrender.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace DiskCardGame
{
    public partial class EncounterBlueprintData : ScriptableObject
    {
        /// <summary>A card of a turn, played when the battle's difficulty is within its band.</summary>
        public class CardBlueprint
        {
            public string cardName;
            public int minDifficulty;
            public int maxDifficulty;
        }

        public int minDifficulty;
        public int maxDifficulty;
        public List<List<CardBlueprint>> turns = new List<List<CardBlueprint>>();
        public List<Tribe> dominantTribes = new List<Tribe>();
        public List<CardInfo> unlockedCardPrerequisites = new List<CardInfo>();

        public bool PrerequisitesMet() => unlockedCardPrerequisites.All(c => ConceptProgressionTree.Tree.CardUnlocked(c, true));
    }

    /// <summary>A battle node of the map, with its difficulty.</summary>
    public partial class CardBattleNodeData
    {
        public int difficulty;
    }

    public partial class RunState
    {
        /// <summary>What the run adds to each battle node's difficulty.</summary>
        public int DifficultyModifier { get; set; }
    }

    public partial class EncounterData
    {
        /// <summary>Cards on the board as the battle starts, by slot.</summary>
        public class StartCondition
        {
            public CardInfo[] cardsInPlayerSlots = new CardInfo[4];
            public CardInfo[] cardsInOpponentSlots = new CardInfo[4];
        }

        public EncounterBlueprintData Blueprint;
        public List<List<CardInfo>> opponentTurnPlan = new List<List<CardInfo>>();
        public List<StartCondition> startConditions = new List<StartCondition>();
    }

    public static partial class EncounterBuilder
    {
        /// <summary>The battle of a map node: the region's blueprint for the node, its cards within the node's difficulty
        /// plus the run's as the opponent's turn plan, and the terrain (a Reach one on the player's side against flyers).</summary>
        public static EncounterData Build(CardBattleNodeData nodeData)
        {
            var blueprint = RunState.CurrentMapRegion.GetBlueprintForNode(nodeData);
            int difficulty = nodeData.difficulty + RunState.Run.DifficultyModifier;
            var data = new EncounterData { Blueprint = blueprint };
            foreach (var turn in blueprint?.turns ?? new List<List<EncounterBlueprintData.CardBlueprint>>())
                data.opponentTurnPlan.Add(turn.Where(c => c != null && difficulty >= c.minDifficulty && difficulty <= c.maxDifficulty)
                    .Select(c => CardLoader.GetCardByName(c.cardName)).Where(c => c != null).ToList());
            bool flyers = data.opponentTurnPlan.Any(turn => turn.Any(c => c.HasAbility(Ability.Flying)));
            data.startConditions.Add(BuildTerrainCondition(flyers, SaveManager.SaveFile.GetCurrentRandomSeed()));
            return data;
        }

        /// <summary>One terrain card of the region's on each side, in a slot drawn from the seed.</summary>
        public static EncounterData.StartCondition BuildTerrainCondition(bool reachTerrainOnPlayerSide, int randomSeed)
        {
            var condition = new EncounterData.StartCondition();
            var terrain = RunState.CurrentMapRegion.terrainCards.Where(c => c != null && ConceptProgressionTree.Tree.CardUnlocked(c, true)).ToList();
            if (terrain.Count == 0) return condition;
            var reach = terrain.Where(c => c.HasAbility(Ability.Reach)).ToList();
            var playerTerrain = reachTerrainOnPlayerSide && reach.Count > 0 ? reach : terrain;
            condition.cardsInPlayerSlots[SeededRandom.Range(0, 4, randomSeed++)] = CardLoader.GetCardByName(playerTerrain[SeededRandom.Range(0, playerTerrain.Count, randomSeed++)].name);
            condition.cardsInOpponentSlots[SeededRandom.Range(0, 4, randomSeed++)] = CardLoader.GetCardByName(terrain[SeededRandom.Range(0, terrain.Count, randomSeed++)].name);
            return condition;
        }
    }

    public partial class RegionData
    {
        public List<EncounterBlueprintData> encounters = new List<EncounterBlueprintData>();
        public List<CardInfo> terrainCards = new List<CardInfo>();

        /// <summary>One of the region's encounters, drawn with the run's seed.</summary>
        public EncounterBlueprintData GetBlueprintForNode(CardBattleNodeData nodeData) =>
            encounters.Count == 0 ? null : encounters[SeededRandom.Range(0, encounters.Count, SaveManager.SaveFile.GetCurrentRandomSeed())];
    }

    /// <summary>The cards the player has unlocked: every card here.</summary>
    public partial class ConceptProgressionTree
    {
        public static ConceptProgressionTree Tree { get; } = new ConceptProgressionTree();
        public bool CardUnlocked(CardInfo card, bool duringRun) => card != null;
    }

    /// <summary>The game's loaded data of a kind: here its cards.</summary>
    public static partial class ScriptableObjectLoader<T> where T : ScriptableObject
    {
        public static List<T> AllData => CardLoader.AllData.OfType<T>().ToList();
    }

    public partial class TurnManager
    {
        public CardBattleNodeData BattleNodeData { get; private set; }

        /// <summary>The battle of a map node set up: its encounter built, the terrain on the board, the opponent's plan kept and its first turn queued.</summary>
        public IEnumerator SetupEncounter(CardBattleNodeData nodeData)
        {
            BattleNodeData = nodeData;
            var encounter = EncounterBuilder.Build(nodeData);
            Opponent.Blueprint = encounter.Blueprint;
            Opponent.Queue.Clear();
            Opponent.TurnPlan.Clear();
            Opponent.TurnPlan.AddRange(encounter.opponentTurnPlan);
            var board = Singleton<BoardManager>.Instance;
            foreach (var condition in encounter.startConditions)
                for (int i = 0; i < 4; i++)
                {
                    if (condition.cardsInPlayerSlots[i] != null) yield return board.CreateCardInSlot(condition.cardsInPlayerSlots[i], board.playerSlots[i]);
                    if (condition.cardsInOpponentSlots[i] != null) yield return board.CreateCardInSlot(condition.cardsInOpponentSlots[i], board.opponentSlots[i]);
                }
            yield return Opponent.QueueNextTurn();
        }
    }

    public partial class Opponent
    {
        public EncounterBlueprintData Blueprint { get; set; }
        /// <summary>The turns of cards still to come, the next first.</summary>
        public List<List<CardInfo>> TurnPlan { get; } = new List<List<CardInfo>>();

        /// <summary>The next turn's cards queued for the slots with nothing on or queued for them; those with no slot wait a turn.</summary>
        public IEnumerator QueueNextTurn()
        {
            if (TurnPlan.Count == 0) yield break;
            var turn = TurnPlan[0];
            TurnPlan.RemoveAt(0);
            var free = Singleton<BoardManager>.Instance.opponentSlots.Where(s => s.Card == null && !Queue.Any(c => c.QueuedSlot == s)).ToList();
            foreach (var (card, slot) in turn.Zip(free)) yield return QueueCard(card, slot);
            if (turn.Count > free.Count) TurnPlan.Insert(0, turn.Skip(free.Count).ToList());
        }

        /// <summary>The last battle's opponent leaves with it: its encounter, plan and queue.</summary>
        public void ClearBattle()
        {
            Blueprint = null;
            TurnPlan.Clear();
            Queue.Clear();
        }

        /// <summary>The opponent offers surrender when it has nothing left to play: no card queued nor to come.</summary>
        public bool CanOfferSurrender() => Queue.Count == 0 && TurnPlan.All(turn => turn.Count == 0);
    }
}
