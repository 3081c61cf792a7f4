// Stand-in for the card game's dialogue events and talking cards: an event holds its main lines and its repeat
// lines, the text box plays the lines of a known event (the repeats after its first showing), and a talking card
// speaks its own event <CARD>_<Event> when it is drawn, played, attacked or sacrificed.
using System.Collections;
using System.Collections.Generic;

namespace DiskCardGame
{
    public partial class DialogueEvent
    {
        public enum MaxRepeatsBehaviour { Cycle }

        /// <summary>Every event the game knows, by id; the modding library adds its own.</summary>
        public static readonly Dictionary<string, DialogueEvent> AllEvents = new Dictionary<string, DialogueEvent>();

        public string id;
        public List<Line> mainLines = new List<Line>();
        public List<List<Line>> repeatLines = new List<List<Line>>();
        public MaxRepeatsBehaviour maxRepeatsBehaviour;
        public List<Speaker> speakers = new List<Speaker>();

        /// <summary>The main lines the first time, then the repeat sets in turn.</summary>
        public List<Line> GetLines(int repeatIndex) =>
            repeatIndex <= 0 || repeatLines.Count == 0 ? mainLines : repeatLines[(repeatIndex - 1) % repeatLines.Count];

        public partial class Line
        {
            public P03AnimationController.Face p03Face;
            public Emotion emotion;
            public TextDisplayer.LetterAnimation letterAnimation;
            public int speakerIndex;
            public string specialInstruction;
            public StoryEvent storyCondition;
            public bool storyConditionMustBeMet;
        }
    }

    public partial class P03AnimationController
    {
        public enum Face { Default }
    }

    public partial class TextDisplayer
    {
        private readonly Dictionary<string, int> timesPlayed = new Dictionary<string, int>();

        /// <summary>Shows each line of the event, or its id when the game has no such event.</summary>
        private IEnumerator PlayEventLines(string eventId)
        {
            if (!DialogueEvent.AllEvents.TryGetValue(eventId, out var dialogueEvent))
            {
                yield return ShowUntilInput("(" + eventId + ")");
                yield break;
            }
            timesPlayed.TryGetValue(eventId, out int played);
            timesPlayed[eventId] = played + 1;
            foreach (var line in dialogueEvent.GetLines(played))
                yield return ShowUntilInput(line.text, emotion: line.emotion, letterAnimation: line.letterAnimation);
        }
    }

    /// <summary>A talking card: it speaks its own events, named after the card.</summary>
    public partial class TalkingCardBehaviour : SpecialCardBehaviour
    {
        private IEnumerator Speak(string eventName) =>
            Singleton<TextDisplayer>.Instance.PlayDialogueEvent(PlayableCard.Info.name + "_" + eventName, TextDisplayer.MessageAdvanceMode.Input);

        public override bool RespondsToDrawn() => true;
        public override IEnumerator OnDrawn() => Speak("OnDrawn");
        public override bool RespondsToPlayFromHand() => true;
        public override IEnumerator OnPlayFromHand() => Speak("OnPlayFromHand");
        public override bool RespondsToSlotTargetedForAttack(CardSlot slot, PlayableCard attacker) => slot.Card == PlayableCard && attacker != null;
        public override IEnumerator OnSlotTargetedForAttack(CardSlot slot, PlayableCard attacker) => Speak("OnAttacked");
        public override bool RespondsToSacrifice() => true;
        public override IEnumerator OnSacrifice() => Speak("OnSacrificed");
    }
}
