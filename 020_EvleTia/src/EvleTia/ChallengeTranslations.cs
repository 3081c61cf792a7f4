/*
 * Hands the Simplified Chinese language pack the text for the mod's challenges, using the same
 * SimplifiedChineseLanguagePackPlugin.Translate call that carries card names, all from one static
 * Init method. Most challenges take two calls inside their own brace block: one for the short name
 * and one for the full description sentence. The "Sorry,she doesn't have enough wood." block adds
 * five lines of dialogue. The "Strange... there doesn't seem to be anyone here." block holds a
 * single line with no description. Every call passes "GALROVIA" and a null member type.
 */
using System;
using BepInEx;
using DiskCardGame;
using GBC;
using SimplifiedChineseLanguagePack;

namespace EvleTia;

/// <summary>
/// Holds the Simplified Chinese text for the mod's challenges: each challenge's name and
/// description, plus a few dialogue lines, all filed under "GALROVIA". The same Translate call used
/// for card names carries all of it. Its parameter names mention cards, but here it takes any text.
/// </summary>
public static class ChallengeTranslations //翻译挑战
{
  /// <summary>
  /// Runs every call in the order written, with no branching. The brace blocks and #region markers
  /// only group each name with its description for reading and change nothing at run time. An
  /// exception from any call stops the calls after it.
  /// </summary>
  public static void Init()
  {
    #region 挑战
    #region Name=无成长,Description=FledglingsNoLongerEvolve(幼雏印记将不会进化为成长体且只提供1攻击与1生命)
    {
      // The short challenge name comes first and is passed with named arguments. The description
      // on the next call is passed positionally, so the whole English sentence, full stop
      // included, sits in the slot that holds a card name elsewhere.
      SimplifiedChineseLanguagePack.SimplifiedChineseLanguagePackPlugin.Translate
      ("GALROVIA", null,
        //ORIGNAL: Name = "No Growth",
        OriginalCardName: "No Growth", TranslitionCardName: "禁止成长");

     // The English sentence is handed over exactly as written, numbers and signs included. The "+1
     // Power and +1 Health" here and the Chinese 1攻击与1生命 must be edited together to stay in step.
     SimplifiedChineseLanguagePack.SimplifiedChineseLanguagePackPlugin.Translate
     ("GALROVIA", null, "Fledgling sigils no longer evolve. They only grant +1 Power and +1 Health.", "幼雏印记将不会进化为成长体且只提供1攻击与1生命");
    }
    #endregion
    #region Name=无木雕,Description=NoWoodcarvers(你将无法遇见木雕师的选择节点)
    {
      SimplifiedChineseLanguagePack.SimplifiedChineseLanguagePackPlugin.Translate
      ("GALROVIA", null,
        //ORIGNAL: Name = "No Woodcarver",
        OriginalCardName: "No Woodcarver", TranslitionCardName: "禁止木雕");

     SimplifiedChineseLanguagePack.SimplifiedChineseLanguagePackPlugin.Translate
     ("GALROVIA", null, "You will no longer encounter Woodcarver choice nodes.", "你将无法遇见木雕师的选择节点");
    }
    #endregion
    #region Name=初始全不定印记,Description=DizzyStarters(你初始卡组的造物都将拥有不定印记)
    {
      SimplifiedChineseLanguagePack.SimplifiedChineseLanguagePackPlugin.Translate
      ("GALROVIA", null,
        //ORIGNAL: Name = "Dizzy Starters",
        OriginalCardName: "Dizzy Starters", TranslitionCardName: "晕头转向");

     SimplifiedChineseLanguagePack.SimplifiedChineseLanguagePackPlugin.Translate
     ("GALROVIA", null, "All creatures in your starting deck gain the Random sigil.", "你初始卡组的造物都将拥有不定印记");
    }
    #endregion
    #region Name=双重试炼,Description=DoubleTrial(你遇到的所有图腾战斗都将是双重打击印记)
    {
      SimplifiedChineseLanguagePack.SimplifiedChineseLanguagePackPlugin.Translate
      ("GALROVIA", null,
        //ORIGNAL: Name = "Double Trial",
        OriginalCardName: "Double Trial", TranslitionCardName: "双重试炼");

     SimplifiedChineseLanguagePack.SimplifiedChineseLanguagePackPlugin.Translate
     ("GALROVIA", null, "All Totem battles in this run have bases with the Double Strike sigil.", "你遇到的所有图腾战斗都将是双重打击印记");
    }
    #endregion
    #region Name=残破开局,Description=StartWithBrokenPelt(将你的一张初始毛皮替换成残破毛皮)
    {
      SimplifiedChineseLanguagePack.SimplifiedChineseLanguagePackPlugin.Translate
      ("GALROVIA", null,
        //ORIGNAL: Name = "Broken Start",
        OriginalCardName: "Broken Start", TranslitionCardName: "残破开局");

     SimplifiedChineseLanguagePack.SimplifiedChineseLanguagePackPlugin.Translate
     ("GALROVIA", null, "One of your starting pelts is replaced with a Broken Pelt.", "将你的一张初始毛皮替换成残破毛皮");
    }
    #endregion
    #region Name=坏事多多,Description=ReplaceCardInStartingDeckWithBrokenPelt(将你的初始卡组一张卡替换为残破毛皮)
    {
      SimplifiedChineseLanguagePack.SimplifiedChineseLanguagePackPlugin.Translate
      ("GALROVIA", null,
        //ORIGNAL: Name = "Bad Things",
        OriginalCardName: "Bad Things", TranslitionCardName: "坏事多多");

     SimplifiedChineseLanguagePack.SimplifiedChineseLanguagePackPlugin.Translate
     ("GALROVIA", null, "One of your starting creatures is replaced with a Broken Pelt.", "将你的初始卡组一张卡替换为残破毛皮");
    }
    #endregion
    #region Name=象群头目,Description=BossesAreElephants(在第二阶段，敌方场上将铺满大象)
    #region SPlay
    {
      // This block sits inside an extra "SPlay" region, as do the next two blocks. That region
      // wraps only these calls and has no effect on what is passed.
      SimplifiedChineseLanguagePack.SimplifiedChineseLanguagePackPlugin.Translate
      ("GALROVIA", null,
        //ORIGNAL: Name = "Elephant Bosses",
        OriginalCardName: "Elephant Bosses", TranslitionCardName: "巨象头目");

     SimplifiedChineseLanguagePack.SimplifiedChineseLanguagePackPlugin.Translate
     ("GALROVIA", null, "On the second turn, the Boss will fill the board with Elephants.", "在第二阶段，敌方场上将铺满大象");
    }
    #endregion
    #endregion
    #region Name=破碎背包,Description=NoPhotoNoSkinningKnifeNoClock(你将无法拿到沙漏，剥皮刀，剪刀与顺时针)
    #region SPlay
    {
      SimplifiedChineseLanguagePack.SimplifiedChineseLanguagePackPlugin.Translate
      ("GALROVIA", null,
        //ORIGNAL: Name = "Broken Bag",
        OriginalCardName: "Broken Bag", TranslitionCardName: "破碎背包");

     SimplifiedChineseLanguagePack.SimplifiedChineseLanguagePackPlugin.Translate
     ("GALROVIA", null, "You will not encounter the Hourglass, Skinning Knife, Scissors, or CuckooClock.", "你将无法拿到沙漏，剥皮刀，剪刀与顺时针");
    }
    #endregion
    #endregion
    #region Name=永不饥饿,Description=NoStarvation(你将永远不会遇到饥饿)
    #region SPlay
    {
      SimplifiedChineseLanguagePack.SimplifiedChineseLanguagePackPlugin.Translate
      ("GALROVIA", null,
        //ORIGNAL: Name = "Never Starvation",
        OriginalCardName: "Never Starvation", TranslitionCardName: "永不饥饿");

     // The Chinese is a full rendering of the English, including the clause about having no cards
     // left to draw. Changing either sentence means changing the other to keep them matched.
     SimplifiedChineseLanguagePack.SimplifiedChineseLanguagePackPlugin.Translate
     ("GALROVIA", null, "You will never encounter starvation, even when there are no cards left to draw.", "即使无牌可抽，你也不会遭遇饥饿");
    }
    #endregion
    #endregion
    #region Name=水之森,Description=WaterFroest
    {
      SimplifiedChineseLanguagePack.SimplifiedChineseLanguagePackPlugin.Translate
      ("GALROVIA", null,
        //ORIGNAL: Name = "Water Forest",
        OriginalCardName: "Water Forest", TranslitionCardName: "水之森");

     SimplifiedChineseLanguagePack.SimplifiedChineseLanguagePackPlugin.Translate
     ("GALROVIA", null, "Turn one of your spaces into a Submerge Slot.", "将你的一个格子变为水袭格");
    }
    #endregion
    #region Name=没有木头,Description=SorryChallenge
    {
      // This challenge's name is a whole sentence, passed exactly as written, including the
      // spacing around its comma. The five calls after it in the same block carry lines of
      // dialogue, not challenge names or descriptions.
      SimplifiedChineseLanguagePack.SimplifiedChineseLanguagePackPlugin.Translate
      ("GALROVIA", null,
        //ORIGNAL: Name = "Sorry,she doesn't have enough wood.",
        OriginalCardName: "Sorry,she doesn't have enough wood.", TranslitionCardName: "抱歉，她没有那么多木头了");

     // Each dialogue line is its own pair. The English sentence, ellipsis included, is the string
     // handed over as the original, and the Chinese keeps an ellipsis in the matching place.
     SimplifiedChineseLanguagePack.SimplifiedChineseLanguagePackPlugin.Translate
     ("GALROVIA", null,
       OriginalCardName: "They were meant to evolve... but only an echo answered.", TranslitionCardName: "它们本应蜕变...却只有一次微弱的回响");

     // The English passes both sentences as one string, with the full stop directly followed by
     // "I". The Chinese joins the two parts with a comma into one sentence.
     SimplifiedChineseLanguagePack.SimplifiedChineseLanguagePackPlugin.Translate
     ("GALROVIA", null,
       OriginalCardName: "Your creature has left you.I kept this for you.", TranslitionCardName: "你的造物离你而去，我帮你留下了一些东西");

     SimplifiedChineseLanguagePack.SimplifiedChineseLanguagePackPlugin.Translate
     ("GALROVIA", null,
       OriginalCardName: "Sorry,I don't have anything better.Good luck.", TranslitionCardName: "抱歉，我没有更好的了，祝你好运");

     SimplifiedChineseLanguagePack.SimplifiedChineseLanguagePackPlugin.Translate
     ("GALROVIA", null,
       OriginalCardName: "They have all lost their sense of direction.", TranslitionCardName: "它们都失去了方向感");

     SimplifiedChineseLanguagePack.SimplifiedChineseLanguagePackPlugin.Translate
     ("GALROVIA", null,
       OriginalCardName: "Not much for you to choose from this time.", TranslitionCardName: "这次可没那么多给你选了");
    }
    #endregion
    #region Name=幻觉森林,Description=HallucinationForest
    {
      SimplifiedChineseLanguagePack.SimplifiedChineseLanguagePackPlugin.Translate
      ("GALROVIA", null,
        //ORIGNAL: Name = "Hallucination Forest",
        OriginalCardName: "Hallucination Forest", TranslitionCardName: "幻觉森林");

     SimplifiedChineseLanguagePack.SimplifiedChineseLanguagePackPlugin.Translate
     ("GALROVIA", null, "Turn one of your spaces into a Hallucination Slot.", "将你的一个格子变为迷幻格");
    }
    #endregion
    #region Name=忧惧森林,Description=StartledForest
    {
      SimplifiedChineseLanguagePack.SimplifiedChineseLanguagePackPlugin.Translate
      ("GALROVIA", null,
        //ORIGNAL: Name = "Startled Forest",
        OriginalCardName: "Startled Forest", TranslitionCardName: "忧惧森林");

     SimplifiedChineseLanguagePack.SimplifiedChineseLanguagePackPlugin.Translate
     ("GALROVIA", null, "Turn one of your spaces into a Startled Slot.", "将你的一个格子变为恐惧格");
    }
    #endregion
    #region Name=溢出惩戒,Description=OverkillPunishment
    {
      SimplifiedChineseLanguagePack.SimplifiedChineseLanguagePackPlugin.Translate
      ("GALROVIA", null,
        //ORIGNAL: Name = "Overkill Punishment",
        OriginalCardName: "Overkill Punishment", TranslitionCardName: "溢出惩戒");

     SimplifiedChineseLanguagePack.SimplifiedChineseLanguagePackPlugin.Translate
     ("GALROVIA", null, "Leshy's overkill damage also affects your hand.", "莱西的溢出伤害将可以作用于你的手牌");
    }
    #endregion
    #region lackofenthusiasmChallenge
    {
      // Only one call sits in this block. The English sentence is passed without a separate
      // description, unlike the challenge blocks around it.
      SimplifiedChineseLanguagePack.SimplifiedChineseLanguagePackPlugin.Translate
      ("GALROVIA", null,
        //ORIGNAL: Name = "Strange... there doesn't seem to be anyone here.",
        OriginalCardName: "Strange... there doesn't seem to be anyone here.", TranslitionCardName: "奇怪...似乎没有任何人");
    }
    #endregion
    #region Name=饥荒之火,Description=fireoffamine
    {
      SimplifiedChineseLanguagePack.SimplifiedChineseLanguagePackPlugin.Translate
      ("GALROVIA", null,
        //ORIGNAL: Name = "Fire of Famine",
        OriginalCardName: "Fire of Famine", TranslitionCardName: "饥荒之火");

     // This challenge and "No Survivors" below both describe campfire nodes. Their Chinese
     // sentences each begin with 篝火节点现在, which keeps the two descriptions worded alike.
     SimplifiedChineseLanguagePack.SimplifiedChineseLanguagePackPlugin.Translate
     ("GALROVIA", null, "Campfire nodes may now devour cards even on the first visit to the fire.", "篝火节点现在在第一次烤火时将有概率吃掉卡牌");
    }
    #endregion
    #region Name=无人之地,Description=Survivor
    {
      SimplifiedChineseLanguagePack.SimplifiedChineseLanguagePackPlugin.Translate
      ("GALROVIA", null,
        //ORIGNAL: Name = "No Survivors",
        OriginalCardName: "No Survivors", TranslitionCardName: "无人之地");

     SimplifiedChineseLanguagePack.SimplifiedChineseLanguagePackPlugin.Translate
     ("GALROVIA", null, "Campfire nodes now have no survivors.", "篝火节点现在将不再拥有幸存者");
    }
    #endregion
    #region Name=金钱亏空,Description=StepChallenge(你将无法通过正常方式获得金牙齿)
    {
      SimplifiedChineseLanguagePack.SimplifiedChineseLanguagePackPlugin.Translate
      ("GALROVIA", null,
        //ORIGNAL: Name = "Money Shortage",
        OriginalCardName: "Money Shortage", TranslitionCardName: "金钱亏空");

     SimplifiedChineseLanguagePack.SimplifiedChineseLanguagePackPlugin.Translate
     ("GALROVIA", null, "You cannot obtain Gold Teeth through normal means.", "你将无法通过正常方式获得金牙齿");
    }
    #endregion
    #region Name=恩惠之箱,Description=BoonBoxChallenge(头目战后将额外出现一个新的奖励箱)
    {
      SimplifiedChineseLanguagePack.SimplifiedChineseLanguagePackPlugin.Translate
      ("GALROVIA", null,
        //ORIGNAL: Name = "Boon Box",
        OriginalCardName: "Boon Box", TranslitionCardName: "恩惠之箱");

     // This is the last pair in the method. A new challenge would follow the same two-call shape
     // inside its own brace block, placed before the closing #endregion.
     SimplifiedChineseLanguagePack.SimplifiedChineseLanguagePackPlugin.Translate
     ("GALROVIA", null, "An additional reward box appears after boss battles.", "头目战后将额外出现一个新的奖励箱");
    }
    #endregion
    #endregion
  }
}
