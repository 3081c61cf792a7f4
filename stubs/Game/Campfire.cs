// Stand-in for the card game's campfire: the survivors buff the first card of the deck twice; on a
// challenge run the second buff may end with the card eaten.
using System;
using System.Collections;
using System.Linq;
using UnityEngine;

namespace DiskCardGame
{
    public partial class DialogueEvent
    {
        public partial class Line { public string text; }
    }

    public partial class TextDisplayer
    {
        public enum MessageAdvanceMode { Auto, Input }
        public enum EventIntersectMode { Wait, Interrupt }

        /// <summary>Plays a dialogue event: its lines, or its id when the game has no such event.</summary>
        public IEnumerator PlayDialogueEvent(string eventId, MessageAdvanceMode advanceMode, EventIntersectMode intersectMode = EventIntersectMode.Wait, string[] variableStrings = null, Action<DialogueEvent.Line> newLineCallback = null)
        {
            yield return PlayEventLines(eventId);
        }
    }

    public partial class RunState
    {
        public bool survivorsDead;
    }

    public partial class CardStatBoostNodeData : SpecialNodeData { }

    /// <summary>The stone the chosen card lies on.</summary>
    public partial class SelectCardFromDeckSlot : ManagedBehaviour
    {
        public PlayableCard Card { get; private set; }
        public bool Enabled { get; private set; } = true;
        public void SetCard(CardInfo info) => Card = CardSpawner.SpawnPlayableCard(info);
        public void Disable() => Enabled = false;
    }

    public partial class CardStatBoostSequencer : Singleton<CardStatBoostSequencer>
    {
        private SelectCardFromDeckSlot selectionSlot;

        private void Awake() => selectionSlot = gameObject.AddComponent<SelectCardFromDeckSlot>();

        public IEnumerator StatBoostSequence()
        {
            // On a challenge run the survivors may eat the card after the first buff.
            bool risky = SaveFile.IsAscension;
            CardInfo destroyedCard = null;
            Singleton<ViewManager>.Instance.SwitchToView(View.Default);
            yield return new WaitForSeconds(0.25f);
            if (RunState.Run.survivorsDead)
            {
                yield return Singleton<TextDisplayer>.Instance.PlayDialogueEvent("StatBoostSurvivorsDead", TextDisplayer.MessageAdvanceMode.Input, TextDisplayer.EventIntersectMode.Wait, null, null);
                yield return new WaitForSeconds(0.25f);
                Singleton<GameFlowManager>.Instance.TransitionToGameState(GameState.Map);
                yield break;
            }
            yield return Singleton<TextDisplayer>.Instance.PlayDialogueEvent("StatBoostIntro", TextDisplayer.MessageAdvanceMode.Input);
            // The player puts the first card of the deck on the stone.
            CardInfo card = RunState.Run.playerDeck.Cards.FirstOrDefault();
            if (card == null) yield break;
            selectionSlot.SetCard(card);
            yield return new WaitForSeconds(0.25f);
            int numBuffsGiven = 0;
            // The survivors lift the card (one step a frame: view, lights, hands, fire).
            Singleton<ViewManager>.Instance.SwitchToView(View.Board);
            yield return new WaitForSeconds(0.1f);
            yield return new WaitForSeconds(0.1f);
            yield return new WaitForSeconds(0.1f);
            yield return new WaitForSeconds(0.1f);
            while (numBuffsGiven < 2)
            {
                RunState.Run.playerDeck.ModifyCard(card, new CardModificationInfo(1, 0));
                numBuffsGiven++;
                yield return new WaitForSeconds(0.1f);
                yield return new WaitForSeconds(0.1f);
                yield return Singleton<TextDisplayer>.Instance.PlayDialogueEvent("StatBoostBuff", TextDisplayer.MessageAdvanceMode.Input);
                yield return new WaitForSeconds(0.1f);
                if (numBuffsGiven < 2 && risky && SeededRandom.Value(SaveManager.SaveFile.GetCurrentRandomSeed() + numBuffsGiven) > 0.5f)
                {
                    yield return new WaitForSeconds(0.1f);
                    destroyedCard = card;
                    selectionSlot.Disable();
                    selectionSlot.Card.Anim.PlayDeathAnimation(true);
                    RunState.Run.playerDeck.RemoveCard(card);
                    yield return new WaitForSeconds(1f);
                    break;
                }
            }
            if (destroyedCard != null)
                yield return Singleton<TextDisplayer>.Instance.PlayDialogueEvent("StatBoostCardEaten", TextDisplayer.MessageAdvanceMode.Input);
            yield return new WaitForSeconds(0.25f);
            Singleton<GameFlowManager>.Instance.TransitionToGameState(GameState.Map);
        }
    }
}
