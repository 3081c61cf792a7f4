// Stand-in for the modding library's dialogue: lines written as plain strings, and the trader's lines
// for a new pelt, shown when the trader takes that pelt.
using System.Collections.Generic;
using InscryptionAPI.Pelts;

namespace InscryptionAPI.Dialogue
{
    public partial class CustomLine
    {
        public string text;
        public static implicit operator CustomLine(string text) => new CustomLine { text = text };
    }

    public static partial class DialogueManager
    {
        public static void GenerateTraderPeltsEvent(string modGUID, PeltManager.PeltData peltData, List<CustomLine> extraPreFightLines)
        {
            foreach (var line in extraPreFightLines) peltData.TraderLines.Add(line.text);
        }
    }
}
