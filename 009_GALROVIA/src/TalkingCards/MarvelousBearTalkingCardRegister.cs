/*
 * Registers a talking-card face and dialogue for the card named by CardName, with one random line
 * per multi-line event. Register calls three steps in order. PatchDialogueSelection hooks
 * DialogueEvent.GetLines once with a postfix. RegisterFace turns PNG pairs into FaceAnim sprites
 * and hands the face to TalkingCardManager. RegisterDialogues passes each event's lines to
 * RegisterEvent, which builds the event and records it. The recorded set is state shared between
 * RegisterEvent and GetLinesPostfix. It decides which events lose all but one randomly chosen
 * line.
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
    public static class MarvelousBearTalkingCardRegister
    {
        /// <summary>
        /// This string is both the FaceData name and the prefix of every event id, tying the face
        /// and the dialogue together.
        /// </summary>
        private const string CardName = "GALROVIA_MARVELOUS_BEAR";

        private const string PluginGuid = "GALROVIA.CardHelper";

        /// <summary>
        /// This flag keeps this class from patching GetLines twice. The other two register classes
        /// keep separate flags and patch separately.
        /// </summary>
        private static bool patched;

        public static void Register()
        {
            PatchDialogueSelection();
            RegisterFace();
            RegisterDialogues();
        }

        private static void PatchDialogueSelection()
        {
            if (patched) return;
            // The Harmony id is distinct per class. The HarmonyMethod is passed as the postfix
            // argument with no prefix, so GetLinesPostfix sees the original result.
            Harmony harmony = new Harmony("GALROVIA.CardHelper.MarvelousBearDialogue");
            harmony.Patch(AccessTools.Method(typeof(DialogueEvent), "GetLines"), null,
                new HarmonyMethod(typeof(MarvelousBearTalkingCardRegister), nameof(GetLinesPostfix)));
            patched = true;
        }

        private static void GetLinesPostfix(DialogueEvent __instance, ref List<DialogueEvent.Line> __result)
        {
            // A null, empty or one-line result is returned unchanged, since there is nothing to
            // choose between.
            if (__result == null || __result.Count <= 1) return;
            if (!RandomDialogueEvents.Contains(__instance)) return;

            // The index comes from Random.Range(0, Count), whose upper bound is exclusive. With
            // three lines, for example, it picks 0, 1 or 2 with equal weight.
            var selectedLine = __result[Random.Range(0, __result.Count)];
            __result = new List<DialogueEvent.Line>() { selectedLine };
        }

        private static readonly HashSet<DialogueEvent> RandomDialogueEvents = new HashSet<DialogueEvent>();

        private static Sprite LoadSprite(string fileName)
        {
            // Point filtering avoids blurred edges when the image is scaled.
            var texture = TextureHelper.GetImageAsTexture(fileName, FilterMode.Point);
            return Sprite.Create(texture, new Rect(0f, 0f, texture.width, texture.height), new Vector2(0.5f, 0f), 100f);
        }

        private static FaceAnim LoadFaceAnim(string openFile, string closedFile)
        {
            return new FaceAnim(LoadSprite(openFile), LoadSprite(closedFile));
        }
        private static void RegisterFace()
        {
            // Open and closed emission use the same sprite in all four emotions. Laughter keeps
            // the neutral open eyes but swaps in happy closed eyes. Every line registered below
            // uses Neutral, Laughter, Anger or Quiet, all of which appear here.
            var emotions = new List<EmotionData>()
            {
                new EmotionData(Emotion.Neutral, LoadSprite("MarvelousBear_Face.png"), LoadFaceAnim("MarvelousBear_Neutral_Eyes_Open.png", "MarvelousBear_Eyes_Closed.png"), LoadFaceAnim("MarvelousBear_Mouth_Open.png", "MarvelousBear_Neutral_Mouth_Closed.png"), LoadFaceAnim("MarvelousBear_Emission.png", "MarvelousBear_Emission.png")),
                new EmotionData(Emotion.Laughter, LoadSprite("MarvelousBear_Face.png"), LoadFaceAnim("MarvelousBear_Neutral_Eyes_Open.png", "MarvelousBear_Happy_Eyes_Closed.png"), LoadFaceAnim("MarvelousBear_Mouth_Open.png", "MarvelousBear_Happy_Mouth_Closed.png"), LoadFaceAnim("MarvelousBear_Emission.png", "MarvelousBear_Emission.png")),
                new EmotionData(Emotion.Anger, LoadSprite("MarvelousBear_Face.png"), LoadFaceAnim("MarvelousBear_Angry_Eyes_Open.png", "MarvelousBear_Eyes_Closed.png"), LoadFaceAnim("MarvelousBear_Mouth_Open.png", "MarvelousBear_Angry_Mouth_Closed.png"), LoadFaceAnim("MarvelousBear_Emission.png", "MarvelousBear_Emission.png")),
                new EmotionData(Emotion.Quiet, LoadSprite("MarvelousBear_Face.png"), LoadFaceAnim("MarvelousBear_Sad_Eyes_Open.png", "MarvelousBear_Eyes_Closed.png"), LoadFaceAnim("MarvelousBear_Mouth_Open.png", "MarvelousBear_Sad_Mouth_Closed.png"), LoadFaceAnim("MarvelousBear_Emission.png", "MarvelousBear_Emission.png"))
            };
            // The voice string matches the centipede, but this card's final number is lower than
            // both other cards'.
            var faceInfo = new FaceInfo(1.5f, "kobold_voice", 0.8f);
            FaceData faceData = new FaceData(CardName, emotions, faceInfo);
            // Creates the talking face keyed by CardName, with GeneratePortrait.DialogueDummy as
            // the portrait argument.
            TalkingCardManager.Create(faceData, GeneratePortrait.DialogueDummy);

        }

        /// <summary>
        /// Short builder so each dialogue entry is written as text and emotion together.
        /// </summary>
        private static CustomLine Line(string text, Emotion emotion)
        {
            return new CustomLine()
            {
                text = text,
                emotion = emotion
            };
        }

        /// <summary>
        /// Builds ids such as "GALROVIA_MARVELOUS_BEAR_OnSacrificed". mainLines must be non-null. A
        /// null or empty repeatLines leaves the event without a repeat group.
        /// </summary>
        private static void RegisterEvent(string eventName, CustomLine[] mainLines, CustomLine[] repeatLines = null)
        {
            string defineId = CardName + "_" + eventName;

            var main = new List<CustomLine>(mainLines);
            // The repeat list stays null unless repeat lines are supplied.
            List<List<CustomLine>> repeat = null;

            if (repeatLines != null && repeatLines.Length > 0)
            {
                // One inner list holding all repeat lines becomes the event's only repeat group.
                repeat = new List<List<CustomLine>>() { new List<CustomLine>(repeatLines) };
            }

            var ev = DialogueManager.GenerateEvent(
                PluginGuid,
                defineId,
                main,
                repeat
            );

            // A null result is not stored, so the postfix leaves that event alone. The id is still
            // cached below.
            if (ev != null)
            {
                RandomDialogueEvents.Add(ev);
            }

            // The cache call runs for every defineId, whether or not an event was produced.
            TalkingCardCreator.AddToDialogueCache(defineId);
        }

        /// <summary>
        /// Ten events are registered here. All but the last have three main lines, so the postfix
        /// reduces each trigger to one random line.
        /// </summary>
        private static void RegisterDialogues()
        {
            RegisterEvent("OnDrawn",
                new[]
                {
                    Line("Do you like bear paintings?", Emotion.Laughter),
                    Line("A magical paintbrush will never disappoint you.", Emotion.Laughter),
                    Line("Bear likes you! Bear hopes you like Bear too.", Emotion.Laughter)
                }
            );

            RegisterEvent("OnPlayFromHand",
                new[]
                {
                    Line("Outdoor painting!", Emotion.Laughter),
                    Line("Bear is here to add a little color!", Emotion.Laughter),
                    Line("The mighty Bear strikes!", Emotion.Anger),
                }
            );

            RegisterEvent("OnAttacked",
                new[]
                {
                    Line("Bear's paintbrush has split.", Emotion.Quiet),
                    Line("Hey! That's rude!", Emotion.Anger),
                    Line("Ouch!", Emotion.Quiet),
                }
            );

            RegisterEvent("OnBecomeSelectablePositive",
                new[]
                {
                    Line("Let Bear see the new materials.", Emotion.Neutral),
                    Line("Bear trusts your taste.", Emotion.Laughter),
                    Line("Trust Bear's eye for art!", Emotion.Neutral)
                }
            );

            RegisterEvent("OnBecomeSelectableNegative",
                new[]
                {
                    Line("You don't seem to like this style?", Emotion.Quiet),
                    Line("Alright, Bear will try a different technique next time.", Emotion.Quiet),
                    Line("Bear will still like you.", Emotion.Quiet)
                }
            );

            RegisterEvent("OnSacrificed",
                new[]
                {
                    Line("Hey! Bear just started sketching!", Emotion.Anger),
                    Line("Alright, Bear will do this for you.", Emotion.Quiet),
                    Line("Bear is going to wash the paintbrush.", Emotion.Quiet)
                }
            );

            RegisterEvent("OnSelectedForDeckTrial",
                new[]
                {
                    Line("Magic is art!", Emotion.Laughter),
                    Line("Bear will carefully study these runes.", Emotion.Laughter),
                    Line("Success and failure are like light and shadow.", Emotion.Laughter)
                }
            );

            RegisterEvent("OnSelectedForCardMerge",
                new[]
                {
                    Line("More paintbrushes and more colors.", Emotion.Laughter),
                    Line("A victory for Dadaism!", Emotion.Laughter),
                    Line("Bear feels... marvelous.", Emotion.Laughter)
                }
            );

            // OnSelectedForCardRemove is registered only for this card among the three register
            // classes.
            RegisterEvent("OnSelectedForCardRemove",
                new[]
                {
                    Line("Goodbye, Bear's muse.", Emotion.Quiet),
                    Line("Bear would like to take a little nap.", Emotion.Quiet),
                    Line("Bear's art will stay with you.", Emotion.Quiet)
                }
            );

            // The one-line main group survives the postfix's Count check. The three repeat lines
            // are reduced to one random line whenever GetLines returns them.
            RegisterEvent("OnDiscoveredInExploration",
                new[]
                {
                    Line("Hello! Would you like to be Bear's muse?", Emotion.Laughter)
                },
                new[]
                {
                    Line("...Bear thought Bear had lost you.", Emotion.Quiet),
                    Line("Bear's inspiration... has returned.", Emotion.Quiet),
                    Line("Bear's world is colorful again!", Emotion.Quiet)
                }
            );
        }
    }
}
