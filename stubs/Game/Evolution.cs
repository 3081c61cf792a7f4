// Stand-in for the card game's base sigils that change a card over a battle: Evolve (after its turns in
// play the card becomes its evolution) and RandomAbility (the sigil becomes a random learned one), with
// the rulebook entries of these and of Flying, and the learned abilities they draw from.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace DiskCardGame
{
    public partial class EvolveParams
    {
        public int turnsToEvolve = 1;
        public CardInfo evolution;
    }

    public partial class CardInfo
    {
        public EvolveParams evolveParams;
    }

    public partial class Evolve : AbilityBehaviour
    {
        private int numTurnsInPlay;

        public override Ability Ability => Ability.Evolve;

        public override bool RespondsToUpkeep(bool playerUpkeep) => Card.OpponentCard != playerUpkeep;

        /// <summary>Counts its owner's upkeeps, the card redrawn with each; at the card's turns to evolve it becomes its evolution.</summary>
        public override IEnumerator OnUpkeep(bool playerUpkeep)
        {
            numTurnsInPlay++;
            if (numTurnsInPlay < (Card.Info.evolveParams?.turnsToEvolve ?? 1))
            {
                Card.RenderCard();
                yield break;
            }
            yield return PreSuccessfulTriggerSequence();
            yield return Card.TransformIntoCard(GetTransformCardInfo());
        }

        /// <summary>The card's evolution; with none named, the card itself grown by 1/1 and without Evolve.</summary>
        protected CardInfo GetTransformCardInfo()
        {
            if (Card.Info.evolveParams?.evolution != null) return (CardInfo)Card.Info.evolveParams.evolution.Clone();
            var grown = (CardInfo)Card.Info.Clone();
            grown.abilities.Remove(Ability.Evolve);
            grown.Mods.Add(new CardModificationInfo(1, 1));
            return grown;
        }
    }

    public partial class RandomAbility : AbilityBehaviour
    {
        public override Ability Ability => Ability.RandomAbility;

        public override bool RespondsToResolveOnBoard() => true;

        /// <summary>When the card is played, it gains the sigil chosen for it.</summary>
        public override IEnumerator OnResolveOnBoard()
        {
            Ability chosen = ChooseAbility();
            if (chosen == Ability.None) yield break;
            yield return PreSuccessfulTriggerSequence();
            Card.AddTemporaryMod(new CardModificationInfo(chosen));
        }

        /// <summary>A learned modular sigil the card lacks, drawn with the run's seed; None when there is none.</summary>
        private Ability ChooseAbility()
        {
            var learned = AbilitiesUtil.GetLearnedAbilities(false, 0, 5, AbilityMetaCategory.Part1Modular);
            learned.RemoveAll(a => Card.HasAbility(a));
            return learned.Count == 0 ? Ability.None : learned[SeededRandom.Range(0, learned.Count, SaveManager.SaveFile.GetCurrentRandomSeed())];
        }
    }

    public static partial class AbilitiesUtil
    {
        static AbilitiesUtil()
        {
            AllData.Add(BaseInfo(Ability.Flying, 2, AbilityMetaCategory.Part1Rulebook, AbilityMetaCategory.Part1Modular));
            AllData.Add(BaseInfo(Ability.Evolve, 1, AbilityMetaCategory.Part1Rulebook, AbilityMetaCategory.Part1Modular));
            AllData.Add(BaseInfo(Ability.RandomAbility, 0, AbilityMetaCategory.Part1Rulebook));
            BehaviourTypes[Ability.Evolve] = typeof(Evolve);
            BehaviourTypes[Ability.RandomAbility] = typeof(RandomAbility);
            AddStrikeAndAuraSigils();
            AddDrawAndMoveSigils();
            AddMovementSigils();
        }

        /// <summary>A base sigil's rulebook entry, named as its id.</summary>
        private static AbilityInfo BaseInfo(Ability ability, int powerLevel, params AbilityMetaCategory[] categories) => new AbilityInfo
        {
            ability = ability, name = ability.ToString(), rulebookName = ability.ToString(), powerLevel = powerLevel, opponentUsable = true,
            metaCategories = categories.ToList()
        };

        /// <summary>The learned sigils of that category and power range, in the order learned; only opponent-usable ones when asked.</summary>
        public static List<Ability> GetLearnedAbilities(bool opponentUsable = false, int minPower = 0, int maxPower = 10, AbilityMetaCategory categoryCriteria = AbilityMetaCategory.Part1Modular) =>
            ProgressionData.Data.learnedAbilities.Select(GetInfo).Where(i => i != null && i.metaCategories.Contains(categoryCriteria)
                && i.powerLevel >= minPower && i.powerLevel <= maxPower && (!opponentUsable || i.opponentUsable)).Select(i => i.ability).ToList();
    }
}
