// Stand-in for the Simplified Chinese language pack: each pair handed to it becomes the game's
// Simplified Chinese text for that English text (a repeated English text takes the later one).
namespace SimplifiedChineseLanguagePack
{
    public static class SimplifiedChineseLanguagePackPlugin
    {
        public static void Translate(string SourcePluginGUID, string MemberType, string OriginalCardName, string TranslitionCardName) =>
            Localization.Table(Language.ChineseSimplified)[OriginalCardName] = TranslitionCardName;
    }
}
