/*
 * Sets up a talking-card face and dialogue for the card named by CardName through the
 * InscryptionAPI helpers. It also makes each of this card's multi-line dialogue events speak one
 * randomly chosen line. Register runs three steps: install a Harmony postfix on
 * DialogueEvent.GetLines once, build the face from PNG sprites, then generate the dialogue events.
 * RegisterEvent stores each event it gets back in a static set, and the postfix changes only
 * events found in that set.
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
    public static class BloomCatTalkingCardRegister
    {
        private const string CardName = "GALROVIA_SAKURA_CAT";

        private const string PluginGuid = "GALROVIA.CardHelper";

        /// <summary>
        /// Per-class guard, so repeated Register calls add no second postfix from this class; the
        /// other two register classes still install their own.
        /// </summary>
        private static bool patched;

        /// <summary>
        /// The postfix acts only on events in RandomDialogueEvents, which RegisterDialogues fills,
        /// so the patch changes nothing until the last step has run.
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
            // This Harmony id differs from the other two cards' ids. A null prefix with a
            // HarmonyMethod postfix makes GetLinesPostfix run after the original GetLines returns.
            Harmony harmony = new Harmony("GALROVIA.CardHelper.BloomCatDialogue");
            harmony.Patch(AccessTools.Method(typeof(DialogueEvent), "GetLines"), null,
                new HarmonyMethod(typeof(BloomCatTalkingCardRegister), nameof(GetLinesPostfix)));
            patched = true;
        }

        /// <summary>
        /// Harmony passes the queried event as __instance and the original return value by ref, so
        /// assigning __result replaces what the caller receives.
        /// </summary>
        private static void GetLinesPostfix(DialogueEvent __instance, ref List<DialogueEvent.Line> __result)
        {
            // Zero or one line leaves nothing to choose from, and a null result passes through
            // unchanged.
            if (__result == null || __result.Count <= 1) return;
            // GetLines is patched for every DialogueEvent, so this check limits the change to
            // events registered by this class.
            if (!RandomDialogueEvents.Contains(__instance)) return;

            // Unity's integer Random.Range excludes the upper bound, so with three lines it
            // returns 0, 1 or 2, which are always valid indexes.
            var selectedLine = __result[Random.Range(0, __result.Count)];
            __result = new List<DialogueEvent.Line>() { selectedLine };
        }
        private static readonly HashSet<DialogueEvent> RandomDialogueEvents = new HashSet<DialogueEvent>();

        private static Sprite LoadSprite(string fileName)
        {
            var texture = TextureHelper.GetImageAsTexture(fileName, FilterMode.Point);
            // The sprite spans the whole texture, pivots at bottom centre (0.5, 0) and uses 100
            // pixels per unit, so a 200×100 image is 2 by 1 units.
            return Sprite.Create(texture, new Rect(0f, 0f, texture.width, texture.height), new Vector2(0.5f, 0f), 100f);
        }

        private static FaceAnim LoadFaceAnim(string openFile, string closedFile)
        {
            return new FaceAnim(LoadSprite(openFile), LoadSprite(closedFile));
        }
        private static void RegisterFace()
        {
            // All four emotions share one base face. Only the open-eye and closed-mouth sprites
            // differ between them; the last pair is identical in all four. Every Line in
            // RegisterDialogues uses one of these four emotions.
            var emotions = new List<EmotionData>()
            {
                new EmotionData(Emotion.Neutral, LoadSprite("SakuraCat_Face.png"), LoadFaceAnim("SakuraCat_Neutral_Eyes_Open.png", "SakuraCat_Eyes_Closed.png"), LoadFaceAnim("SakuraCat_Mouth_Open.png", "SakuraCat_Mouth_Closed.png"), LoadFaceAnim("GALROVIA_SAKURA_CAT_em.png", "SakuraCat_Eyes_Closed_Emission.png")),
                new EmotionData(Emotion.Laughter, LoadSprite("SakuraCat_Face.png"), LoadFaceAnim("SakuraCat_Happy_Eyes_Open.png", "SakuraCat_Eyes_Closed.png"), LoadFaceAnim("SakuraCat_Mouth_Open.png", "SakuraCat_Happy_Mouth_Closed.png"), LoadFaceAnim("GALROVIA_SAKURA_CAT_em.png", "SakuraCat_Eyes_Closed_Emission.png")),
                new EmotionData(Emotion.Quiet, LoadSprite("SakuraCat_Face.png"), LoadFaceAnim("SakuraCat_Sad_Eyes_Open.png", "SakuraCat_Eyes_Closed.png"), LoadFaceAnim("SakuraCat_Mouth_Open.png", "SakuraCat_Sad_Mouth_Closed.png"), LoadFaceAnim("GALROVIA_SAKURA_CAT_em.png", "SakuraCat_Eyes_Closed_Emission.png")),
                new EmotionData(Emotion.Curious, LoadSprite("SakuraCat_Face.png"), LoadFaceAnim("SakuraCat_Surprised_Eyes_Open.png", "SakuraCat_Eyes_Closed.png"), LoadFaceAnim("SakuraCat_Mouth_Open.png", "SakuraCat_Surprised_Mouth_Closed.png"), LoadFaceAnim("GALROVIA_SAKURA_CAT_em.png", "SakuraCat_Eyes_Closed_Emission.png"))
            };
            // The string names the voice sound. The other two cards use the same first value and
            // differ in voice and final number.
            var faceInfo = new FaceInfo(1.5f, "cat_voice", 1f);
            FaceData faceData = new FaceData(CardName, emotions, faceInfo);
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
        /// The id is the card name plus the event name, for example "GALROVIA_SAKURA_CAT_OnDrawn".
        /// mainLines must not be null, because the list constructor throws on null. Repeat lines,
        /// when given, form a single group; null or empty means no repeat group.
        /// </summary>
        private static void RegisterEvent(string eventName, CustomLine[] mainLines, CustomLine[] repeatLines = null)
        {
            string defineId = CardName + "_" + eventName;

            var main = new List<CustomLine>(mainLines);
            List<List<CustomLine>> repeat = null;

            if (repeatLines != null && repeatLines.Length > 0)
            {
                // All repeat lines form one inner list, giving one repeat group rather than one
                // per line.
                repeat = new List<List<CustomLine>>() { new List<CustomLine>(repeatLines) };
            }

            var ev = DialogueManager.GenerateEvent(
                PluginGuid,
                defineId,
                main,
                repeat
            );

            // A null event never enters the set, so the postfix cannot match it, but its id is
            // still cached below.
            if (ev != null)
            {
                RandomDialogueEvents.Add(ev);
            }

            // This runs whether or not an event came back.
            TalkingCardCreator.AddToDialogueCache(defineId);
        }

        private static void RegisterDialogues()
        {
            RegisterEvent("OnDrawn",
                new[]
                {
                    Line("H-Hello!", Emotion.Laughter),
                    Line("Meow...", Emotion.Curious),
                    Line("I'm happy to see you! Hehe.", Emotion.Laughter)
                }
            );

            RegisterEvent("OnPlayFromHand",
                new[]
                {
                    Line("I'll protect everyone!", Emotion.Laughter),
                    Line("Please let me heal everyone.", Emotion.Neutral),
                    Line("Please believe in me.", Emotion.Neutral)
                }
            );

            RegisterEvent("OnAttacked",
                new[]
                {
                    Line("Meow!", Emotion.Quiet),
                    Line("What's that for?!", Emotion.Quiet),
                    Line("I protected you...", Emotion.Laughter),
                }
            );

            RegisterEvent("OnBecomeSelectablePositive",
                new[]
                {
                    Line("Pick me, meow!", Emotion.Laughter),
                    Line("Look at me! Look at me!", Emotion.Laughter),
                    Line("Will it be me?", Emotion.Laughter),
                }
            );

            RegisterEvent("OnBecomeSelectableNegative",
                new[]
                {
                    Line("I don't want to leave you...", Emotion.Curious),
                    Line("Do you dislike me?", Emotion.Quiet),
                    Line("Meow...", Emotion.Curious),
                }
            );

            RegisterEvent("OnSacrificed",
                new[]
                {
                    Line("Alright, meow...", Emotion.Curious),
                    Line("I don't blame you.", Emotion.Quiet),
                    Line("Goodbye...", Emotion.Quiet)
                }
            );

            RegisterEvent("OnSelectedForDeckTrial",
                new[]
                {
                    Line("Good luck!", Emotion.Laughter),
                    Line("I hope I was helpful.", Emotion.Curious),
                    Line("Wishing you the best of luck!", Emotion.Laughter)
                }
            );

            RegisterEvent("OnSelectedForCardMerge",
                new[]
                {
                    Line("Thank you!", Emotion.Laughter),
                    Line("I won't let you down.", Emotion.Curious),
                    Line("Will I become even better?", Emotion.Curious),
                }
            );

            // The one-line main group is left whole by the Count check, while the three repeat
            // lines are cut to one if GetLines returns them.
            RegisterEvent("OnDiscoveredInExploration",
                new[]
                {
                    Line("Hello, I'm Sakura Cat!", Emotion.Curious)
                },
                new[]
                {
                    Line("I've missed you so much!", Emotion.Curious),
                    Line("We're meeting again!", Emotion.Laughter),
                    Line("Meow!", Emotion.Laughter)
                }
            );
        }
    }
}
