// Stand-in for the card game's localization (global namespace): the language the game shows its texts
// in, and the texts that language packs add for a language, keyed by the English text.
using System.Collections.Generic;

public enum Language { English, ChineseSimplified, ChineseTraditional }

public static partial class Localization
{
    public static Language CurrentLanguage { get; set; } = Language.English;

    private static readonly Dictionary<Language, Dictionary<string, string>> tables = new Dictionary<Language, Dictionary<string, string>>();

    /// <summary>The texts added for a language, English text to translation.</summary>
    public static Dictionary<string, string> Table(Language language) =>
        tables.TryGetValue(language, out var table) ? table : tables[language] = new Dictionary<string, string>();

    /// <summary>The text in the game's language; the English text itself when that language has none for it.</summary>
    public static string Translate(string englishText) =>
        englishText != null && Table(CurrentLanguage).TryGetValue(englishText, out var text) ? text : englishText;
}
