// Stand-in for the card game's dialogue box: each line shown, in the game's language, is printed to the console (with its colour
// when it is not the default) and kept for the host, then it waits a frame for the player's input.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace DiskCardGame
{
    public enum Emotion { Neutral, Laughter, Anger, Surprise, Curious, Quiet }

    public partial class DialogueEvent
    {
        public enum Speaker { Single, Leshy, Stoat, Stinkbug, Bonelord }
    }

    /// <summary>The text of the dialogue box and its colour.</summary>
    public class TextMesh
    {
        public string text;
        public Color color { get; set; } = Color.white;
    }

    public partial class TextDisplayer : Singleton<TextDisplayer>
    {
        public enum LetterAnimation { None, Jitter, WavyJitter }

        private TextMesh textMesh = new TextMesh();
        /// <summary>The stand-in's own record of the lines shown, for the host to print.</summary>
        public List<string> LinesShown { get; } = new List<string>();

        public void ShowMessage(string message, Emotion emotion = Emotion.Neutral, LetterAnimation letterAnimation = LetterAnimation.None, DialogueEvent.Speaker speaker = DialogueEvent.Speaker.Single, string[] formatStrings = null)
        {
            message = Localization.Translate(message);
            textMesh.text = formatStrings == null ? message : string.Format(message, formatStrings);
            textMesh.color = Color.white;
        }

        public IEnumerator ShowUntilInput(string message, float effectFOVOffset = -2.5f, float effectEyelidIntensity = 0.5f, Emotion emotion = Emotion.Neutral, LetterAnimation letterAnimation = LetterAnimation.None, DialogueEvent.Speaker speaker = DialogueEvent.Speaker.Single, string[] formatStrings = null, bool obeyTextSpeed = true)
        {
            ShowMessage(message, emotion, letterAnimation, speaker, formatStrings);
            var c = textMesh.color;
            string line = textMesh.text + (c.Equals(Color.white) ? "" : $" (colour {c.r:0.##}, {c.g:0.##}, {c.b:0.##})");
            LinesShown.Add(line);
            Console.WriteLine("[dialogue] " + line);
            yield return null;
        }
    }
}
