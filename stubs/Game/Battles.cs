// Stand-in for the card game's battle start and end: the board laid out, the opponent with its totem and,
// for a boss, the grizzly phase; at the end the clean-up.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace DiskCardGame
{
    public partial class CardSlot
    {
        public bool Shown { get; private set; } = true;
        public void SetShown(bool shown, bool immediate = false) => Shown = shown;
    }

    public partial class BoardManager
    {
        public View DefaultView => View.Board;
    }

    /// <summary>The board on the table at the start of a battle.</summary>
    public partial class BoardManager3D : Singleton<BoardManager3D>
    {
        public List<CardSlot> PlayerSlotsCopy => Singleton<BoardManager>.Instance.PlayerSlotsCopy;

        public IEnumerator Initialize()
        {
            Singleton<BoardManager>.Instance.Initialize();
            yield return new WaitForSeconds(0.1f);
        }
    }

    public partial class TurnManager
    {
        /// <summary>A battle's end: the game is over, the cards and boons clean up, the scales are cleared, the
        /// table is cleared (board, hand, the opponent's queue and plan, bones), and the run's seed moves on.</summary>
        public IEnumerator CleanupPhase()
        {
            GameEnded = true;
            yield return Singleton<GlobalTriggerHandler>.Instance.TriggerAll(Trigger.PostBattleCleanup, false);
            yield return Singleton<LifeManager>.Instance.CleanUp();
            Battle.ClearTable();
            yield return Singleton<ResourcesManager>.Instance.SpendBones(Singleton<ResourcesManager>.Instance.PlayerBones);
            SaveManager.SaveFile.NextRandomSeed();
        }
    }

    public partial class GlobalTriggerHandler
    {
        /// <summary>Sends the trigger to every card on the board and in the hand, then to the battle's boons.</summary>
        public IEnumerator TriggerAll(Trigger trigger, bool triggerFacedown, params object[] otherArgs)
        {
            yield return TriggerCardsOnBoard(trigger, triggerFacedown, otherArgs);
            foreach (var card in Singleton<PlayerHand>.Instance.CardsInHand.ToList())
                if (card != null && card.TriggerHandler.RespondsToTrigger(trigger, otherArgs))
                    yield return card.TriggerHandler.OnTrigger(trigger, otherArgs);
            foreach (var boon in Singleton<BoonsHandler>.Instance.ActiveBoons.ToList())
                if (GlobalTriggerHandler.ReceiverRespondsToTrigger(trigger, boon, otherArgs))
                    yield return TriggerSequence(trigger, boon, otherArgs);
        }
    }

    public partial class TotemBottomEffectParams
    {
        public Ability ability;
    }

    public partial class TotemBottomData
    {
        public TotemBottomEffectParams effectParams = new TotemBottomEffectParams();
    }

    public partial class TotemItemData
    {
        public Tribe top;
        public TotemBottomData bottom = new TotemBottomData();
    }

    public static partial class TotemsUtil
    {
        /// <summary>Gives the totem's bottom a sigil cards can carry, picked by the run's seed.</summary>
        public static void AssignAbilityToBottom(TotemBottomData bottom)
        {
            var modular = AbilitiesUtil.AllData.Where(a => a.metaCategories.Contains(AbilityMetaCategory.Part1Modular)).ToList();
            if (modular.Count > 0)
                bottom.effectParams.ability = modular[SeededRandom.Range(0, modular.Count, SaveManager.SaveFile.GetCurrentRandomSeed())].ability;
        }
    }

    public partial class Part1Opponent : Singleton<Part1Opponent>
    {
        public TotemItemData Totem { get; private set; }

        /// <summary>The opponent builds its totem for the battle.</summary>
        public IEnumerator AssembleTotem(TotemItemData totemData)
        {
            TotemsUtil.AssignAbilityToBottom(totemData.bottom);
            Totem = totemData;
            yield return new WaitForSeconds(0.25f);
        }

        public virtual IEnumerator IntroSequence()
        {
            yield return AssembleTotem(new TotemItemData());
        }
    }

    public partial class Part1BossOpponent : Part1Opponent
    {
        public bool GrizzlyPhase { get; private set; }

        /// <summary>The boss's last phase fills the board with grizzlies when the challenge asks for it.</summary>
        private bool HasGrizzlyGlitchPhase() => AscensionSaveData.Data.ChallengeIsActive(AscensionChallenge.GrizzlyMode);

        public override IEnumerator IntroSequence()
        {
            yield return base.IntroSequence();
            GrizzlyPhase = HasGrizzlyGlitchPhase();
        }
    }
}
