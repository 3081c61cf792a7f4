/*
 * Registers the talking-card face and dialogue events for GALROVIA_SHRUBGRASS and makes those
 * events speak one random line each time they fire. Register first uses reflection and Harmony to
 * install a postfix on the GetLines(int) overload of DialogueEvent. It then builds four emotions
 * and generates the events. RegisterEvent adds each generated event to RandomDialogueEvents and,
 * on request, to RandomEmotionEvents. RandomDialoguePatch reads both sets on every GetLines call
 * to pick a line and, for the second set, an emotion.
 */
using System.Collections.Generic;
using DiskCardGame;
using HarmonyLib;
using InscryptionAPI.Dialogue;
using InscryptionAPI.Helpers;
using InscryptionAPI.TalkingCards;
using InscryptionAPI.TalkingCards.Animation;
using InscryptionAPI.TalkingCards.Create;
using UnityEngine;

namespace GALROVIA.TalkingCards;

public static class TalkingCardRegister
{
    private const string CardName = "GALROVIA_SHRUBGRASS";
    private const string PluginGuid = "GALROVIA.CardHelper";

    /// <summary>
    /// Events whose GetLines result is cut down to one random line; internal so the nested patch
    /// class can read it.
    /// </summary>
    internal static readonly HashSet<DialogueEvent> RandomDialogueEvents = new();
    /// <summary>
    /// Subset of the random events whose chosen line also gets a random Quiet or Curious emotion.
    /// </summary>
    internal static readonly HashSet<DialogueEvent> RandomEmotionEvents = new();

    /// <summary>
    /// Set only after a successful patch, so a failed lookup lets a later Register call try again.
    /// </summary>
    private static bool randomLinePatchInstalled;

    public static void Register()
    {
        RegisterRandomLinePatch();
        RegisterEmotions();
        RegisterDialogues();
    }

    private static void RegisterRandomLinePatch()
    {
        if (randomLinePatchInstalled)
            return;

        // Asks for the public instance overload that takes a single int, so the patch targets that
        // exact signature; the lookup yields null if no such overload exists.
        var getLinesMethod = typeof(DialogueEvent).GetMethod(
            "GetLines",
            System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public,
            null,
            new[] { typeof(int) },
            null
        );

        // Postfix is private and static, so the NonPublic and Static flags are needed to find it.
        var postfixMethod = typeof(RandomDialoguePatch).GetMethod(
            "Postfix",
            System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic
        );

        // If either method is missing, the error is logged and patching is skipped. The face and
        // dialogues are still registered, but their lines are not randomized.
        if (getLinesMethod == null || postfixMethod == null)
        {
            Debug.LogError("[GALROVIA] Failed to install TalkingCard random dialogue patch.");
            return;
        }

        // Its own Harmony id keeps this patch separate from the one
        // SkeletonSellswordTalkingCardRegister applies.
        var harmony = new Harmony("GALROVIA.CardHelper.TalkingCardRandomDialogue");
        harmony.Patch(getLinesMethod, postfix: new HarmonyMethod(postfixMethod));

        randomLinePatchInstalled = true;
    }

    private static Sprite LoadSprite(string fileName)
    {
        Texture2D texture = TextureHelper.GetImageAsTexture(fileName);
        // A texture that fails to load yields the game's empty portrait and a logged error, so a
        // null texture never reaches Sprite.Create.
        if (texture == null)
        {
            Debug.LogError("[GALROVIA] Failed to load talking card texture: " + fileName);
            return GeneratePortrait.EmptyPortrait;
        }

        // Whole texture, pivot at bottom centre, 100 pixels per unit.
        return Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0f), 100f);
    }

    private static FaceAnim LoadFaceAnim(string open, string closed)
    {
        return new FaceAnim(LoadSprite(open), LoadSprite(closed));
    }

    private static void RegisterEmotions()
    {
        // All four emotions share the face and mouth frames and differ in eye and emission frames.
        // Curious uses the surprised eye images and is one of the two emotions RandomDialoguePatch
        // can assign.
        List<EmotionData> emotions = new()
        {
            new EmotionData(
                Emotion.Neutral,
                LoadSprite("Shrubgrass_Face.png"),
                LoadFaceAnim("Shrubgrass_Neutral_Eyes_Open.png", "Shrubgrass_Eyes_Closed.png"),
                LoadFaceAnim("Shrubgrass_Mouth_Open.png", "Shrubgrass_Mouth_Closed.png"),
                LoadFaceAnim("Shrubgrass_Neutral_Eyes_Open_Emission.png", "Shrubgrass_Eyes_Closed_Emission.png")
            ),
            new EmotionData(
                Emotion.Anger,
                LoadSprite("Shrubgrass_Face.png"),
                LoadFaceAnim("Shrubgrass_Angry_Eyes_Open.png", "Shrubgrass_Eyes_Closed.png"),
                LoadFaceAnim("Shrubgrass_Mouth_Open.png", "Shrubgrass_Mouth_Closed.png"),
                LoadFaceAnim("Shrubgrass_Angry_Eyes_Open_Emission.png", "Shrubgrass_Eyes_Closed_Emission.png")
            ),
            new EmotionData(
                Emotion.Quiet,
                LoadSprite("Shrubgrass_Face.png"),
                LoadFaceAnim("Shrubgrass_Sad_Eyes_Open.png", "Shrubgrass_Eyes_Closed.png"),
                LoadFaceAnim("Shrubgrass_Mouth_Open.png", "Shrubgrass_Mouth_Closed.png"),
                LoadFaceAnim("Shrubgrass_Sad_Eyes_Open_Emission.png", "Shrubgrass_Eyes_Closed_Emission.png")
            ),
            new EmotionData(
                Emotion.Curious,
                LoadSprite("Shrubgrass_Face.png"),
                LoadFaceAnim("Shrubgrass_Surprised_Eyes_Open.png", "Shrubgrass_Eyes_Closed.png"),
                LoadFaceAnim("Shrubgrass_Mouth_Open.png", "Shrubgrass_Mouth_Closed.png"),
                LoadFaceAnim("Shrubgrass_Surprised_Eyes_Open_Emission.png", "Shrubgrass_Eyes_Closed_Emission.png")
            )
        };

        // Voice and eyelid settings shared by every emotion of this face.
        FaceInfo faceInfo = new(
            eyelidFactor: 1.5f,
            mainVoice: "female1_voice",
            mainVoicePitch: 1f
        );

        FaceData face = new(CardName, emotions, faceInfo);
        // Registers the face under CardName with the dialogue dummy portrait.
        TalkingCardManager.Create(face, GeneratePortrait.DialogueDummy);
    }

    /// <summary>
    /// OnAttacked and OnSacrificed pass true for randomEmotion, so their lines also get a random
    /// emotion; every other event keeps the emotion its line carries.
    /// </summary>
    private static void RegisterDialogues()
    {
        RegisterEvent(
            "OnDrawn",
            new[]
            {
                "Sorry, did I embarrass you?",
                "I hope I'm the card you need.",
                "I hope you have fun!"
            }
        );

        RegisterEvent(
            "OnPlayFromHand",
            new[]
            {
                "I'll do my best!",
                "Nice play, buddy!",
                "Shrubgrass incoming!"
            }
        );

        RegisterEvent(
            "OnAttacked",
            new[]
            {
                "Buddy, I'm so glad I could take that hit for you.",
                "I'm just glad it wasn't you who got hurt.",
                "Ouch!"
            },
            null,
            true
        );

        RegisterEvent(
            "OnBecomeSelectablePositive",
            new[]
            {
                "Will you choose me?",
                "I shouldn't get my hopes up.",
                "Trust your instincts."
            }
        );

        RegisterEvent(
            "OnBecomeSelectableNegative",
            new[]
            {
                "Will you choose me?",
                "Of course, you could choose me too.",
                "Is it time for us to say goodbye?"
            }
        );

        RegisterEvent(
            "OnSacrificed",
            new[]
            {
                "It's my honor.",
                "I have no regrets.",
                "See you next time!"
            },
            null,
            true
        );

        RegisterEvent(
            "OnSelectedForDeckTrial",
            new[]
            {
                "Good luck!",
                "Will we make it?",
                "Or perhaps you don't want to succeed?"
            }
        );

        RegisterEvent(
            "OnSelectedForCardMerge",
            new[]
            {
                "I'm ready to become even stronger!",
                "Yes, we're here!",
                "How fascinating..."
            }
        );

        RegisterEvent(
            "OnSelectedForCardRemove",
            new[]
            {
                "Goodbye, buddy. I've had a wonderful time with you.",
                "Let's play together again sometime!",
                "I think it's time for me to rest."
            }
        );

        // With one main line the random pick always lands on it; the three repeat lines form one
        // group to pick from.
        RegisterEvent(
            "OnDiscoveredInExploration",
            new[]
            {
                "Hello! I'm Shrubgrass!"
            },
            new[]
            {
                "It's nice to see you again!",
                "Choose what you believe is right.",
                "Even if you don't choose me, I'll be waiting for our next meeting."
            }
        );
    }

    /// <summary>
    /// Lines are built with text only, so their emotion is whatever a new CustomLine starts with,
    /// unless the patch overrides it.
    /// </summary>
    private static void RegisterEvent(string eventName, string[] mainLines, string[] repeatLines = null, bool randomEmotion = false)
    {
        // Null or empty main lines register nothing, not even a cached id.
        if (mainLines == null || mainLines.Length == 0)
            return;

        // For example "GALROVIA_SHRUBGRASS_OnDrawn".
        string eventId = $"{CardName}_{eventName}";

        List<CustomLine> main = new();
        foreach (string line in mainLines)
        {
            main.Add(new CustomLine { text = line });
        }

        // Unlike the sellsword register, repeat here is an empty list rather than null when no
        // repeat lines are given.
        List<List<CustomLine>> repeat = new();
        if (repeatLines != null && repeatLines.Length > 0)
        {
            List<CustomLine> repeatList = new();
            foreach (string line in repeatLines)
            {
                repeatList.Add(new CustomLine { text = line });
            }
            repeat.Add(repeatList);
        }

        DialogueEvent dialogueEvent = DialogueManager.GenerateEvent(
            PluginGuid,
            eventId,
            main,
            repeat,
            DialogueEvent.MaxRepeatsBehaviour.Cycle,
            DialogueEvent.Speaker.Single
        );

        // Only non-null events enter the random sets; a null result still has its id cached below.
        if (dialogueEvent != null)
        {
            RandomDialogueEvents.Add(dialogueEvent);

            if (randomEmotion)
            {
                RandomEmotionEvents.Add(dialogueEvent);
            }
        }

        TalkingCardCreator.AddToDialogueCache(eventId);
    }

    /// <summary>
    /// Applied by RegisterRandomLinePatch, which finds Postfix by name through reflection.
    /// </summary>
    internal static class RandomDialoguePatch
    {
        private static void Postfix(DialogueEvent __instance, ref List<DialogueEvent.Line> __result)
        {
            // Null inputs, events not registered here and empty results leave the list exactly as
            // GetLines produced it.
            if (__instance == null || __result == null)
                return;

            if (!TalkingCardRegister.RandomDialogueEvents.Contains(__instance))
                return;

            if (__result.Count == 0)
                return;

            // Random.Range with int bounds excludes the upper bound, so three lines give 0, 1 or
            // 2. A single line is always index 0 and is still returned as a copy.
            int index = Random.Range(0, __result.Count);
            DialogueEvent.Line original = __result[index];

            // The chosen line is copied field by field, so the emotion change below lands on the
            // copy and the line held by the event keeps its own emotion for later calls.
            DialogueEvent.Line randomized = new DialogueEvent.Line
            {
                p03Face = original.p03Face,
                emotion = original.emotion,
                letterAnimation = original.letterAnimation,
                speakerIndex = original.speakerIndex,
                text = original.text,
                specialInstruction = original.specialInstruction,
                storyCondition = original.storyCondition,
                storyConditionMustBeMet = original.storyConditionMustBeMet
            };

            if (TalkingCardRegister.RandomEmotionEvents.Contains(__instance))
            {
                // Range(0, 2) returns 0 or 1, so Quiet and Curious are equally likely.
                DiskCardGame.Emotion[] emotions = { DiskCardGame.Emotion.Quiet, DiskCardGame.Emotion.Curious };
                int emotionIndex = Random.Range(0, emotions.Length);
                randomized.emotion = emotions[emotionIndex];
            }

            // The caller receives a one-line list, so only the chosen line is spoken.
            __result = new List<DialogueEvent.Line> { randomized };
        }
    }
}
