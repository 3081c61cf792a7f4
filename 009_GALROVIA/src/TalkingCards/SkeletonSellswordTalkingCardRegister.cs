/*
 * Registers the talking-card face and dialogue events for GALROVIA_SKELETON_SELLSWORD through the
 * Inscryption API, and makes each of those events speak one randomly picked line per call.
 * Register installs a Harmony postfix on DialogueEvent.GetLines once, builds the face from loaded
 * sprites, and then generates the events. RegisterEvent records each generated event in
 * RandomDialogueEvents. The postfix checks that set on every GetLines call, so events of other
 * cards pass through unchanged.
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

public static class SkeletonSellswordTalkingCardRegister
{
    /// <summary>
    /// Must match the card's name, since it is both the face key given to TalkingCardManager and
    /// the prefix of every event id.
    /// </summary>
    private const string CardName = "GALROVIA_SKELETON_SELLSWORD";
    /// <summary>
    /// Plugin id passed to DialogueManager.GenerateEvent for every event registered here.
    /// </summary>
    private const string PluginGuid = "GALROVIA.CardHelper";
    /// <summary>
    /// Events whose GetLines result is cut down to one random line; RegisterEvent fills it and
    /// GetLinesPostfix reads it.
    /// </summary>
    private static readonly HashSet<DialogueEvent> RandomDialogueEvents = new();

    /// <summary>
    /// Set once the postfix is applied, so a second Register call does not patch GetLines again.
    /// </summary>
    private static bool patched;

    /// <summary>
    /// The postfix reads RandomDialogueEvents only when GetLines runs, so it works even though the
    /// events are added after it is installed.
    /// </summary>
    public static void Register()
    {
        PatchDialogueSelection();
        RegisterFace();
        RegisterDialogues();
    }

    private static void PatchDialogueSelection()
    {
        if (patched) return;

        // Its own Harmony id keeps this patch apart from the one TalkingCardRegister applies,
        // which has a separate id and a separate event set.
        Harmony harmony = new("GALROVIA.CardHelper.SkeletonSellswordDialogue");
        harmony.Patch(
            AccessTools.Method(typeof(DialogueEvent), nameof(DialogueEvent.GetLines)),
            postfix: new HarmonyMethod(typeof(SkeletonSellswordTalkingCardRegister), nameof(GetLinesPostfix))
        );
        patched = true;
    }

    private static void GetLinesPostfix(DialogueEvent __instance, ref List<DialogueEvent.Line> __result)
    {
        // Null, empty and single-line results are returned as they are, since there is nothing to
        // choose between.
        if (__result == null || __result.Count <= 1) return;
        // Only events registered by this class are randomized; every other DialogueEvent keeps its
        // full line list.
        if (!RandomDialogueEvents.Contains(__instance)) return;

        // Random.Range with int bounds excludes the maximum, so with three lines it returns 0, 1
        // or 2 with equal chance. The chosen line keeps its own text and emotion.
        DialogueEvent.Line randomLine = __result[Random.Range(0, __result.Count)];
        __result = new List<DialogueEvent.Line> { randomLine };
    }

    /// <summary>
    /// Loads the image by file name through TextureHelper and wraps the whole texture in a sprite.
    /// </summary>
    private static Sprite LoadSprite(string fileName)
    {
        Texture2D texture = TextureHelper.GetImageAsTexture(fileName);
        // Pivot (0.5, 0) anchors the sprite at its bottom centre, and 100 pixels per unit sets its
        // size from the texture's pixel size.
        return Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0f), 100f);
    }

    private static FaceAnim LoadFaceAnim(string openFile, string closedFile)
    {
        // Pairs the open and closed frames of one animated face part.
        return new FaceAnim(LoadSprite(openFile), LoadSprite(closedFile));
    }

    private static void RegisterFace()
    {
        // Every emotion reuses the same base face and mouth frames and differs only in its eye and
        // emission frames. Laughter passes the happy closed-eyes image as both eye frames, so its
        // eyes show the same image in both states.
        List<EmotionData> emotions = new()
        {
            new EmotionData(
                Emotion.Neutral,
                LoadSprite("SkeletonSellsword_Face.png"),
                LoadFaceAnim("SkeletonSellsword_Neutral_Eyes_Open.png", "SkeletonSellsword_Eyes_Closed.png"),
                LoadFaceAnim("SkeletonSellsword_Mouth_Open.png", "SkeletonSellsword_Mouth_Closed.png"),
                LoadFaceAnim("SkeletonSellsword_Neutral_Eyes_Open_Emission.png", "SkeletonSellsword_Eyes_Closed_Emission.png")
            ),
            new EmotionData(
                Emotion.Laughter,
                LoadSprite("SkeletonSellsword_Face.png"),
                LoadFaceAnim("SkeletonSellsword_Happy_Eyes_Closed.png", "SkeletonSellsword_Happy_Eyes_Closed.png"),
                LoadFaceAnim("SkeletonSellsword_Mouth_Open.png", "SkeletonSellsword_Mouth_Closed.png"),
                LoadFaceAnim("SkeletonSellsword_Neutral_Eyes_Open_Emission.png", "SkeletonSellsword_Happy_Eyes_Closed_Emission.png")
            ),
            new EmotionData(
                Emotion.Anger,
                LoadSprite("SkeletonSellsword_Face.png"),
                LoadFaceAnim("SkeletonSellsword_Angry_Eyes_Open.png", "SkeletonSellsword_Eyes_Closed.png"),
                LoadFaceAnim("SkeletonSellsword_Mouth_Open.png", "SkeletonSellsword_Mouth_Closed.png"),
                LoadFaceAnim("SkeletonSellsword_Angry_Eyes_Open_Emission.png", "SkeletonSellsword_Eyes_Closed_Emission.png")
            ),
            new EmotionData(
                Emotion.Quiet,
                LoadSprite("SkeletonSellsword_Face.png"),
                LoadFaceAnim("SkeletonSellsword_Sad_Eyes_Open.png", "SkeletonSellsword_Eyes_Closed.png"),
                LoadFaceAnim("SkeletonSellsword_Mouth_Open.png", "SkeletonSellsword_Mouth_Closed.png"),
                LoadFaceAnim("SkeletonSellsword_Sad_Eyes_Open_Emission.png", "SkeletonSellsword_Eyes_Closed_Emission.png")
            )
        };

        // Voice and eyelid settings shared by all four emotions.
        FaceInfo faceInfo = new(
            eyelidFactor: 1.5f,
            mainVoice: "kobold_voice",
            mainVoicePitch: 1.3f
        );

        FaceData face = new(CardName, emotions, faceInfo);

        // Registers the face under CardName with the dialogue dummy portrait.
        TalkingCardManager.Create(face, GeneratePortrait.DialogueDummy);
    }

    private static CustomLine Line(string text, Emotion emotion)
    {
        // Pairs a line's text with the emotion the face shows while it is spoken.
        return new CustomLine
        {
            text = text,
            emotion = emotion
        };
    }

    /// <summary>
    /// Generates one dialogue event from the main lines and an optional repeat group, marks it for
    /// random line choice and adds its id to the talking-card dialogue cache.
    /// </summary>
    private static void RegisterEvent(string eventName, CustomLine[] mainLines, CustomLine[] repeatLines = null)
    {
        // The id is CardName and eventName joined by an underscore, for example
        // "GALROVIA_SKELETON_SELLSWORD_OnDrawn".
        string eventId = $"{CardName}_{eventName}";

        List<CustomLine> main = new(mainLines);
        List<List<CustomLine>> repeat = null;

        // Without repeat lines, repeat stays null. With them, all repeat lines go into a single
        // group, and the postfix picks one line from it.
        if (repeatLines != null && repeatLines.Length > 0)
        {
            repeat = new List<List<CustomLine>>
            {
                new(repeatLines)
            };
        }

        DialogueEvent dialogueEvent = DialogueManager.GenerateEvent(
            PluginGuid,
            eventId,
            main,
            repeat,
            DialogueEvent.MaxRepeatsBehaviour.Cycle,
            DialogueEvent.Speaker.Single
        );

        // Only a non-null event is marked for random choice; its id is cached in either case.
        if (dialogueEvent != null)
        {
            RandomDialogueEvents.Add(dialogueEvent);
        }

        TalkingCardCreator.AddToDialogueCache(eventId);
    }

    /// <summary>
    /// Most events get three main lines, so each time one fires, GetLinesPostfix picks one of the
    /// three at random.
    /// </summary>
    private static void RegisterDialogues()
    {
        RegisterEvent(
            "OnDrawn",
            new CustomLine[]
            {
                Line("Let's make this happen!", Emotion.Laughter),
                Line("Just make sure we've got the money!", Emotion.Laughter),
                Line("H-Hey, it's my turn already?!", Emotion.Laughter)
            }
        );

        RegisterEvent(
            "OnPlayFromHand",
            new CustomLine[]
            {
                Line("Pleasure doing business with you!", Emotion.Laughter),
                Line("Nothing can stop us! Except money.", Emotion.Laughter),
                Line("Thanks for your support. I'll take it from here.", Emotion.Laughter)
            }
        );

        RegisterEvent(
            "OnAttacked",
            new CustomLine[]
            {
                Line("I save my best work for the right moment!", Emotion.Anger),
                Line("I'm not exactly an expert in this field...", Emotion.Quiet),
                Line("Should've spent less time slacking off...", Emotion.Quiet)
            }
        );

        RegisterEvent(
            "OnBecomeSelectablePositive",
            new CustomLine[]
            {
                Line("I don't take advantage of repeat customers!", Emotion.Laughter),
                Line("At least I can still make bone broth!", Emotion.Laughter),
                Line("Show your support! Buy more!", Emotion.Laughter)
            }
        );

        RegisterEvent(
            "OnBecomeSelectableNegative",
            new CustomLine[]
            {
                Line("I demand a vacation!", Emotion.Anger),
                Line("Don't come to me if you're short on cash!", Emotion.Anger),
                Line("I'm no coward!", Emotion.Anger)
            }
        );

        RegisterEvent(
            "OnSacrificed",
            new CustomLine[]
            {
                Line("What a glorious exit!", Emotion.Laughter),
                Line("Back to the land of the dead!", Emotion.Laughter),
                Line("Just don't dock my bounty!", Emotion.Laughter)
            }
        );

        RegisterEvent(
            "OnSelectedForDeckTrial",
            new CustomLine[]
            {
                Line("I'm amazing!", Emotion.Laughter),
                Line("This is definitely not my fault!", Emotion.Anger),
                Line("You get what you pay for!", Emotion.Laughter)
            }
        );

        RegisterEvent(
            "OnSelectedForCardMerge",
            new CustomLine[]
            {
                Line("I'm a mighty warrior who can be anywhere!", Emotion.Laughter),
                Line("This is worth more than money!", Emotion.Laughter),
                Line("One plus one... definitely isn't two! Just like our partnership!", Emotion.Laughter)
            }
        );

        RegisterEvent(
            "OnSelectedForCardRemove",
            new CustomLine[]
            {
                Line("I'll ask the old Bone King to make me look more handsome!", Emotion.Laughter),
                Line("Time for some well-earned R&R!", Emotion.Laughter),
                Line("It's been a pleasure doing business with you!", Emotion.Laughter)
            }
        );

        // When GetLines returns the single main line, the postfix leaves it as is; when it returns
        // the repeat group, one of the three lines is picked.
        RegisterEvent(
            "OnDiscoveredInExploration",
            new CustomLine[]
            {
                Line("I'm the finest mercenary around!", Emotion.Laughter)
            },
            new CustomLine[]
            {
                Line("Fancy meeting you here! Need a hand?", Emotion.Laughter),
                Line("With enough money, victory is guaranteed!", Emotion.Laughter),
                Line("Don't leave just yet! How about hiring me?", Emotion.Quiet)
            }
        );
    }
}
