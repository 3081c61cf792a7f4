// Stand-in for the modding library's talking cards and dialogue events: a face (emotions, eyes, mouth,
// voice) is kept for a card by name, and a card of that name in play gets the dialogue ability, so the
// game plays its own events; an event generated from custom lines joins the game's events.
using System.Collections.Generic;
using System.Linq;
using DiskCardGame;
using HarmonyLib;
using InscryptionAPI.TalkingCards.Animation;
using InscryptionAPI.TalkingCards.Create;
using UnityEngine;

namespace InscryptionAPI.Dialogue
{
    public partial class CustomLine
    {
        public Emotion emotion;
    }

    public static partial class DialogueManager
    {
        public static DialogueEvent GenerateEvent(string pluginGUID, string name, List<CustomLine> mainLines, List<List<CustomLine>> repeatLines = null,
            DialogueEvent.MaxRepeatsBehaviour afterMaxRepeats = DialogueEvent.MaxRepeatsBehaviour.Cycle, DialogueEvent.Speaker defaultSpeaker = DialogueEvent.Speaker.Single)
        {
            List<DialogueEvent.Line> Lines(List<CustomLine> lines) =>
                lines.Select(l => new DialogueEvent.Line { text = l.text, emotion = l.emotion }).ToList();
            var dialogueEvent = new DialogueEvent
            {
                id = name,
                mainLines = Lines(mainLines),
                repeatLines = (repeatLines ?? new List<List<CustomLine>>()).Select(Lines).ToList(),
                maxRepeatsBehaviour = afterMaxRepeats,
                speakers = new List<DialogueEvent.Speaker> { defaultSpeaker },
            };
            // The pluginGUID argument is ignored in this stub, and the event is stored by its name
            // alone, unlike the modding library, which keeps each generated event together with
            // the GUID of the plugin that added it.
            DialogueEvent.AllEvents[name] = dialogueEvent;
            return dialogueEvent;
        }
    }
}

namespace InscryptionAPI.TalkingCards.Animation
{
    public class FaceAnim
    {
        public Sprite Open { get; }
        public Sprite Closed { get; }

        public FaceAnim(Sprite open, Sprite closed)
        {
            Open = open;
            Closed = closed;
        }
    }

    public static class GeneratePortrait
    {
        /// <summary>The special ability that makes a card a talking card.</summary>
        public static readonly SpecialTriggeredAbility DialogueDummy = NewDialogueAbility();

        public static Sprite EmptyPortrait => Sprite.Create(new Texture2D(1, 1), new Rect(0, 0, 1, 1), new Vector2(0.5f, 0.5f));

        private static SpecialTriggeredAbility NewDialogueAbility()
        {
            var id = (SpecialTriggeredAbility)((int)SpecialTriggeredAbility.NUM_ABILITIES + 1000);
            AbilitiesUtil.SpecialBehaviourTypes[id] = typeof(TalkingCardBehaviour);
            return id;
        }
    }
}

namespace InscryptionAPI.TalkingCards.Create
{
    public class FaceInfo
    {
        public float EyelidFactor { get; }
        public string MainVoice { get; }
        public float MainVoicePitch { get; }

        public FaceInfo(float eyelidFactor, string mainVoice, float mainVoicePitch)
        {
            EyelidFactor = eyelidFactor;
            MainVoice = mainVoice;
            MainVoicePitch = mainVoicePitch;
        }
    }

    public class EmotionData
    {
        public Emotion Emotion { get; }
        public Sprite Face { get; }
        public FaceAnim Eyes { get; }
        public FaceAnim Mouth { get; }
        public FaceAnim Emission { get; }

        public EmotionData(Emotion emotion, Sprite face, FaceAnim eyes, FaceAnim mouth, FaceAnim emission)
        {
            Emotion = emotion;
            Face = face;
            Eyes = eyes;
            Mouth = mouth;
            Emission = emission;
        }
    }

    public class FaceData
    {
        public string CardName { get; }
        public List<EmotionData> Emotions { get; }
        public FaceInfo FaceInfo { get; }

        public FaceData(string cardName, List<EmotionData> emotions, FaceInfo faceInfo)
        {
            CardName = cardName;
            Emotions = emotions;
            FaceInfo = faceInfo;
        }
    }

    public static class TalkingCardCreator
    {
        /// <summary>The dialogue events the talking cards speak.</summary>
        public static readonly List<string> DialogueCache = new List<string>();

        public static void AddToDialogueCache(string id)
        {
            if (!DialogueCache.Contains(id)) DialogueCache.Add(id);
        }
    }
}

namespace InscryptionAPI.TalkingCards
{
    public static class TalkingCardManager
    {
        /// <summary>Each talking card's face and dialogue ability, by card name.</summary>
        public static readonly Dictionary<string, (FaceData face, SpecialTriggeredAbility ability)> TalkingCards =
            new Dictionary<string, (FaceData, SpecialTriggeredAbility)>();

        public static void Create(FaceData faceData, SpecialTriggeredAbility dialogueAbility) =>
            TalkingCards[faceData.CardName] = (faceData, dialogueAbility);
    }

    /// <summary>A card of a talking card's name gets its dialogue ability as it is set up.</summary>
    [HarmonyPatch(typeof(PlayableCard), nameof(PlayableCard.SetInfo))]
    internal static class TalkingCardSetInfoPatch
    {
        private static void Prefix(CardInfo info)
        {
            if (info != null && TalkingCardManager.TalkingCards.TryGetValue(info.name, out var talking) && !info.specialAbilities.Contains(talking.ability))
                info.specialAbilities.Add(talking.ability);
        }
    }
}
