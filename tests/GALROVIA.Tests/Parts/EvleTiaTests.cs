/*
 * Checks the Simplified Chinese tables across the board, the rulebook, boss rewards and slots, the
 * trader and the challenge screen. Each test switches language with a script line and compares the
 * printed output.
 */
using DiskCardGame;
using Xunit;

namespace GALROVIA.Tests.Parts
{
    public class EvleTiaTests : System.IDisposable
    {
        /// <summary>The language and the run outlast a test; other tests play in English on a fresh run.</summary>
        public void Dispose()
        {
            Localization.CurrentLanguage = Language.English;
            AscensionSaveData.Data.activeChallenges.Clear();
            SaveFile.IsAscension = false;
            RunState.Run = new RunState();
        }

        [Fact]
        public void InSimplifiedChineseTheBoardShowsCardsSigilsAndDialogueFromTheTables()
        {
            Assert.Contains("plugin EvleTia 1.0.0 (GALROVIA.Chinese)", Loaded.Output);
            // The seen lines are cleared so the puppeteer's dialogue is shown in this battle.
            Loaded.NoLineSeen();
            var output = Loaded.Battle("language ChineseSimplified", "player 1 Squirrel RagePuppeteer", "player 2 GALROVIA_PUPPET Entangle", "language English");
            // Squirrel has no table entry and stays in English, while the puppet's name and its
            // sigil are translated.
            Assert.Contains("player:   - | Squirrel 0/1 [上位者] | 人偶 1/2 [纠缠] | -", output);
            Assert.Contains("dialogue: 它如同一个光杆司令般怒咆", output);
            // Back in English the raw card id and the English sigil names are shown again.
            Assert.Contains("player:   - | Squirrel 0/1 [RagePuppeteer] | GALROVIA_PUPPET 1/2 [Entangle] | -", output);
        }

        [Fact]
        public void InSimplifiedChineseTheRulebookShowsTheSigilsAndStackRulesFromTheTables()
        {
            var output = Loaded.Battle("language ChineseSimplified", "rulebook");
            Assert.Contains("  分裂: 当[creature]阵亡时，在左侧与右侧各放置一张分裂卡，分裂卡的数值为该卡的一半\n", output);
            Assert.Contains("  烈火: 每有2点烈火，则受到1点伤害\n", output);
            Assert.Contains("  王族: 该造物的攻击力由场上存在的不同种族数量决定。\n", output);
            Assert.Contains("  平衡: [creature]会让友方造物的攻击取其数值中的最大值，敌方则取最小值\n", output);
            Assert.Contains("  贪婪之罪: 当[creature]击杀一个造物时，一个随机敌方获得5点暴食\n", output);
        }

        [Fact]
        public void InSimplifiedChineseTheBoonsAndSlotsAreNamedFromTheTables()
        {
            var output = Loaded.Battle("language ChineseSimplified", "newrun", "node bossreward", "slot 0 Submerge Slot");
            // All three offered rewards and the one boon taken must end with the 之奖 suffix.
            Assert.Matches(@"boss reward offered: \w+之奖 \| \w+之奖 \| \w+之奖\n  boons:    \w+之奖\n", output);
            // The Submerge Slot placed on slot 0 appears under its translated name beside the
            // empty slot.
            Assert.Contains("player:   - (水袭格) | - | - | -", output);
        }

        [Fact]
        public void InSimplifiedChineseTheTraderNamesABrokenPeltsCardFromTheTemplate()
        {
            // Output is read first so the load runs before GALROVIA_BROKEN_PELT is looked up by
            // name.
            _ = Loaded.Output;
            RunState.Run.playerDeck.AddCard(CardLoader.GetCardByName("GALROVIA_BROKEN_PELT"));
            // The offered card's name puts a translated prefix in front of the untranslated
            // Bullfrog.
            Assert.Contains("trader offered: 残破Bullfrog 0/2", Loaded.Battle("language ChineseSimplified", "node trader"));
        }

        [Fact]
        public void TheChallengeScreensIncompatibilityFooterIsTranslatedAndKeepsTheList()
        {
            var output = Loaded.Battle("language ChineseSimplified", "newrun Elephant Bosses", "language ChineseTraditional", "newrun Elephant Bosses", "language English", "newrun Elephant Bosses");
            // The same challenge is shown in Simplified Chinese, Traditional Chinese and English,
            // and each footer keeps Grizzly Bosses untranslated after the translated text.
            Assert.Contains("challenge screen: 巨象头目: 在第二阶段，敌方场上将铺满大象 与以下挑战互斥：Grizzly Bosses", output);
            Assert.Contains("與以下挑戰互斥：Grizzly Bosses", output);
            Assert.Contains("challenge screen: Elephant Bosses: On the second turn, the Boss will fill the board with Elephants. Incompatible with: Grizzly Bosses", output);
        }
    }
}
