/*
 * Gives the card named by CardName a four-emotion talking face and a set of spoken events, and
 * makes most events voice one random line per trigger. Register installs a postfix on
 * DialogueEvent.GetLines, guarded by the patched flag. It then registers the face with
 * TalkingCardManager and generates each event through RegisterEvent. RegisterEvent adds each
 * non-null event to RandomDialogueEvents. The postfix reads that set and leaves every other
 * DialogueEvent alone.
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

namespace GALROVIA.TalkingCards
{
    public static class CentipedeTalkingCardRegister
    {
        private const string CardName = "GALROVIA_TALKING_CENTIPEDE";

        private const string PluginGuid = "GALROVIA.CardHelper";

        private static bool patched;

        /// <summary>
        /// This class's events are the only ones its postfix may shorten; only RegisterEvent adds
        /// to the set.
        /// </summary>
        private static readonly HashSet<DialogueEvent> RandomDialogueEvents = new HashSet<DialogueEvent>();

        public static void Register()
        {
            // The patch must exist for randomization to happen, but its effect depends on the set
            // that RegisterDialogues fills afterwards.
            PatchDialogueSelection();
            RegisterFace();
            RegisterDialogues();
        }

        private static void PatchDialogueSelection()
        {
            // The flag is static per class, so a second Register call skips patching but still
            // reruns face and dialogue registration.
            if (patched) return;
            // The Harmony id is unique to this class, so its postfix sits alongside those of the
            // other two register classes. Each postfix checks its own set.
            Harmony harmony = new Harmony("GALROVIA.CardHelper.CentipedeDialogue");
            harmony.Patch(AccessTools.Method(typeof(DialogueEvent), "GetLines"), null,
                new HarmonyMethod(typeof(CentipedeTalkingCardRegister), nameof(GetLinesPostfix)));
            patched = true;
        }

        private static void GetLinesPostfix(DialogueEvent __instance, ref List<DialogueEvent.Line> __result)
        {
            // Zero or one line needs no choice; a null result from the original method is left as
            // it is.
            if (__result == null || __result.Count <= 1) return;
            // Events from other sources and from the other cards fail this check and keep all
            // their lines.
            if (!RandomDialogueEvents.Contains(__instance)) return;

            // The random index runs from 0 to Count − 1. For example, three lines give index 0, 1
            // or 2.
            var selectedLine = __result[Random.Range(0, __result.Count)];
            // Assigning a fresh one-element list swaps what callers receive without editing the
            // list the original method built.
            __result = new List<DialogueEvent.Line>() { selectedLine };
        }

        private static Sprite LoadSprite(string fileName)
        {
            // Point filtering keeps hard pixel edges when the sprite is scaled.
            var texture = TextureHelper.GetImageAsTexture(fileName, FilterMode.Point);
            return Sprite.Create(texture, new Rect(0f, 0f, texture.width, texture.height), new Vector2(0.5f, 0f), 100f);
        }

        private static FaceAnim LoadFaceAnim(string openFile, string closedFile)
        {
            return new FaceAnim(LoadSprite(openFile), LoadSprite(closedFile));
        }
        private static void RegisterFace()
        {
            // This card uses Anger where the other two use Laughter in their lists. Unlike the
            // other two cards, the emission's open sprite changes with the emotion, while its
            // closed sprite stays the same. Every line below uses one of these four emotions.
            var emotions = new List<EmotionData>()
            {
                new EmotionData(Emotion.Neutral, LoadSprite("Centipede_Face.png"), LoadFaceAnim("Centipede_Neutral_Eyes_Open.png", "Centipede_Eyes_Closed.png"), LoadFaceAnim("Centipede_Mouth_Open.png", "Centipede_Mouth_Closed.png"), LoadFaceAnim("GALROVIA_TALKING_CENTIPEDE_em.png", "Centipede_Eyes_Closed_Emission.png")),
                new EmotionData(Emotion.Anger, LoadSprite("Centipede_Face.png"), LoadFaceAnim("Centipede_Angry_Eyes_Open.png", "Centipede_Eyes_Closed.png"), LoadFaceAnim("Centipede_Mouth_Open.png", "Centipede_Mouth_Closed.png"), LoadFaceAnim("Centipede_Angry_Eyes_Open_Emission.png", "Centipede_Eyes_Closed_Emission.png")),
                new EmotionData(Emotion.Quiet, LoadSprite("Centipede_Face.png"), LoadFaceAnim("Centipede_Sad_Eyes_Open.png", "Centipede_Eyes_Closed.png"), LoadFaceAnim("Centipede_Mouth_Open.png", "Centipede_Mouth_Closed.png"), LoadFaceAnim("Centipede_Sad_Eyes_Open_Emission.png", "Centipede_Eyes_Closed_Emission.png")),
                new EmotionData(Emotion.Curious, LoadSprite("Centipede_Face.png"), LoadFaceAnim("Centipede_Surprised_Eyes_Open.png", "Centipede_Eyes_Closed.png"), LoadFaceAnim("Centipede_Mouth_Open.png", "Centipede_Mouth_Closed.png"), LoadFaceAnim("Centipede_Surprised_Eyes_Open_Emission.png", "Centipede_Eyes_Closed_Emission.png"))
            };
            // The voice string and final number differ from the other cards; the first value is
            // shared.
            var faceInfo = new FaceInfo(1.5f, "kobold_voice", 1.4f);
            FaceData faceData = new FaceData(CardName, emotions, faceInfo);
            // The face is registered under CardName with GeneratePortrait.DialogueDummy as the
            // portrait argument.
            TalkingCardManager.Create(faceData, GeneratePortrait.DialogueDummy);
        }

        private static CustomLine Line(string text, Emotion emotion)
        {
            return new CustomLine()
            {
                text = text,
                emotion = emotion
            };
        }

        /// <summary>
        /// Produces the id "GALROVIA_TALKING_CENTIPEDE_" plus eventName. The shared plugin GUID is
        /// fine because the card-name prefix keeps ids apart across the three cards. A null
        /// mainLines throws in the list constructor.
        /// </summary>
        private static void RegisterEvent(string eventName, CustomLine[] mainLines, CustomLine[] repeatLines = null)
        {
            string defineId = CardName + "_" + eventName;

            // The array is copied into the List type that GenerateEvent expects.
            var main = new List<CustomLine>(mainLines);
            List<List<CustomLine>> repeat = null;

            if (repeatLines != null && repeatLines.Length > 0)
            {
                // Every repeat line goes into a single inner list, so the event gets exactly one
                // repeat group.
                repeat = new List<List<CustomLine>>() { new List<CustomLine>(repeatLines) };
            }

            var ev = DialogueManager.GenerateEvent(
                PluginGuid,
                defineId,
                main,
                repeat
            );

            // Only a returned event can be stored, and only stored events are randomized by
            // GetLinesPostfix.
            if (ev != null)
            {
                RandomDialogueEvents.Add(ev);
            }

            // The id is added to the dialogue cache even when GenerateEvent returned null.
            TalkingCardCreator.AddToDialogueCache(defineId);
        }

        private static void RegisterDialogues()
        {
            // Each event except the last has three main lines, so a trigger speaks one of three at
            // random.
            RegisterEvent("OnDrawn",
                new[]
                {
                    Line("Hey, hey! Look at me!", Emotion.Curious),
                    Line("Wait, oh!", Emotion.Curious),
                    Line("Things aren't looking too good right now.", Emotion.Anger)
                }
            );

            RegisterEvent("OnPlayFromHand",
                new[]
                {
                    Line("You want me to get myself killed?!", Emotion.Anger),
                    Line("Me? Really?", Emotion.Curious),
                    Line("Don't let me down!", Emotion.Quiet)
                }
            );

            RegisterEvent("OnAttacked",
                new[]
                {
                    Line("I knew it!", Emotion.Anger),
                    Line("Pay me back!", Emotion.Anger),
                    Line("What was that for?!", Emotion.Curious)
                }
            );

            RegisterEvent("OnBecomeSelectablePositive",
                new[]
                {
                    Line("Wait, is it me?", Emotion.Curious),
                    Line("It's going to be me, right?!", Emotion.Curious),
                    Line("Could it not be me?", Emotion.Quiet)
                }
            );

            RegisterEvent("OnBecomeSelectableNegative",
                new[]
                {
                    Line("Wait, don't pick me!", Emotion.Anger),
                    Line("Get your filthy hands off me!", Emotion.Anger),
                    Line("I don't want this!", Emotion.Anger)
                }
            );

            RegisterEvent("OnSacrificed",
                new[]
                {
                    Line("You're using me for THIS?!", Emotion.Anger),
                    Line("Huh?", Emotion.Curious),
                    Line("HAH!", Emotion.Anger)
                }
            );

            RegisterEvent("OnSelectedForDeckTrial",
                new[]
                {
                    Line("Do I get paid if I pass?", Emotion.Neutral),
                    Line("You picked me just like that?", Emotion.Curious),
                    Line("Wait, what's going on?", Emotion.Anger)
                }
            );

            RegisterEvent("OnSelectedForCardMerge",
                new[]
                {
                    Line("Yes, yes.", Emotion.Neutral),
                    Line("A fair deal, pal.", Emotion.Neutral),
                    Line("Don't treat me like a trash can!", Emotion.Anger)
                }
            );

            // The single main line passes through the postfix intact. If GetLines serves the three
            // repeat lines, one of them is picked at random.
            RegisterEvent("OnDiscoveredInExploration",
                new[]
                {
                    Line("Wait? Where am I? Well, at least this isn't another inn.", Emotion.Curious)
                },
                new[]
                {
                    Line("You again?", Emotion.Curious),
                    Line("Oh, don't pick me!", Emotion.Anger),
                    Line("I don't want to go adventuring with you!", Emotion.Anger)
                }
            );
        }
    }
}
