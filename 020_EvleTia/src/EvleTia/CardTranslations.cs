/*
 * Hands the Simplified Chinese language pack one English-to-Chinese pair for each creature card.
 * It does this with one call to SimplifiedChineseLanguagePackPlugin.Translate per name, all made
 * from a single static Init method. Every call passes the same "GALROVIA" identifier and a null
 * member type, so only the two names change from line to line. Nothing is kept or returned here,
 * and the pairs reach the plugin only while Init runs, in the order written. Two entries, "Broken
 * {0}" and "Pure {0}", pair name patterns that carry a {0} marker instead of fixed names.
 */
using BepInEx;
using DiskCardGame;
using GBC;
using SimplifiedChineseLanguagePack;

namespace EvleTia;

/// <summary>
/// Holds the Simplified Chinese names for this mod's creature cards. Each entry pairs one English
/// card name with its Chinese name and files the pair under the "GALROVIA" identifier, so the
/// language pack applies it to this mod's cards.
/// </summary>
public static class CardTranslations //翻译卡牌
{
/// <summary>
/// Runs straight down the list with no branching, loops or checks, so each call below happens once
/// for every call of Init. An exception thrown by one call stops all the calls after it. To add a
/// card, add one more call of the same shape anywhere in the region. A line's position only sets
/// the order in which the pairs are handed over.
/// </summary>
public static void Init()
{
#region 卡牌
  // Translate in games SimplifiedChinese language.

  SimplifiedChineseLanguagePack.SimplifiedChineseLanguagePackPlugin.Translate(SourcePluginGUID: "GALROVIA", MemberType: null,
    //ORIGNAL: Name = "Ring Dragon",
    OriginalCardName: "Ring Dragon", TranslitionCardName: "环形龙");

  // The positional calls follow the same order as the named call above: identifier, member type
  // (always null in this file), English name, Chinese name. Swapping the last two would hand the
  // Chinese text over as the original. "GALROVIA" must be spelled the same in every call, since it
  // is the identifier these entries are filed under; a different spelling in one call files that
  // name elsewhere.
  SimplifiedChineseLanguagePack.SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Wasp", "杀人蜂");
  // Each English text is a whole card name passed as one string. Nothing here splits names into
  // words or builds them from parts, so "Bee Worker" and "Bee Queen" each need their own complete
  // Chinese text.
  SimplifiedChineseLanguagePack.SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Bee Worker", "工蜂");
  SimplifiedChineseLanguagePack.SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Bee Queen", "蜂后");
  SimplifiedChineseLanguagePack.SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Broken Bird", "碎骨鸟");
  SimplifiedChineseLanguagePack.SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Quetzalcoatlus", "风神翼龙");
  SimplifiedChineseLanguagePack.SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Warg", "狈");
  // "Wolf With Warg" gets its own pair even though "Warg" is listed just above. The longer name is
  // a separate string, so its Chinese text 狼与狈 is given in full rather than put together from the
  // "Warg" entry.
  SimplifiedChineseLanguagePack.SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Wolf With Warg", "狼与狈");
  SimplifiedChineseLanguagePack.SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Dart Frog", "箭毒蛙");
  SimplifiedChineseLanguagePack.SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Hungry Wolf", "饿狼");
  SimplifiedChineseLanguagePack.SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Infero Dog", "地狱犬");
  SimplifiedChineseLanguagePack.SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Antelope", "羚羊");
  SimplifiedChineseLanguagePack.SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "World Snake", "世界蛇");
  SimplifiedChineseLanguagePack.SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Lynx", "猞猁");
  SimplifiedChineseLanguagePack.SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Cat Of Ulthar", "乌撒之猫");
  SimplifiedChineseLanguagePack.SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Whorltooth Worm", "旋齿蠕虫");
  SimplifiedChineseLanguagePack.SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Nepenthes", "猪笼草");
  SimplifiedChineseLanguagePack.SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Stranglevien", "绞藤");
  // The fixed name "Broken Pelt" and the pattern "Broken {0}" on the next line are separate
  // entries. This one gives the complete Chinese text for the pelt, while the pattern keeps a {0}
  // marker where the rest of the name goes.
  SimplifiedChineseLanguagePack.SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Broken Pelt", "残破皮毛");
  // Both sides keep the {0} marker, which follows the .NET composite-format style for a value
  // filled in later. In the English it comes after "Broken ", and in the Chinese it comes directly
  // after 残破 with no space, so a filled-in value lands after the prefix in both languages.
  // Dropping or renumbering the marker on one side would make the two strings disagree about where
  // that value goes.
  SimplifiedChineseLanguagePack.SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Broken {0}", "残破{0}");
  SimplifiedChineseLanguagePack.SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Spirit Bear", "灵熊");
  SimplifiedChineseLanguagePack.SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Bonepod Bloom", "繁花骨荚");
  SimplifiedChineseLanguagePack.SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Consumable Squirrel", "背包松鼠");
  SimplifiedChineseLanguagePack.SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Holy Pelt", "神圣皮毛");
  SimplifiedChineseLanguagePack.SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Bonegull", "拾骨雀");
  SimplifiedChineseLanguagePack.SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Hollowgaze", "林瞳鸦");
  SimplifiedChineseLanguagePack.SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Files", "苍蝇");
  SimplifiedChineseLanguagePack.SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Carrion Fly", "食腐蝇");
  SimplifiedChineseLanguagePack.SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Broken Flesh", "残破血肉");
  SimplifiedChineseLanguagePack.SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Aberration Flesh", "畸形血肉");
  SimplifiedChineseLanguagePack.SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Geargrass", "锯齿草");
  // The English name is passed with its casing as written, lowercase "eel" included. The same
  // holds for "Mantis shrimp", "Armored catfish" and "Marvelous bear" further down, so changing
  // the case of any of them changes the exact string handed over as the original.
  SimplifiedChineseLanguagePack.SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Gulper eel", "吞噬鳗");
  SimplifiedChineseLanguagePack.SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Stitched Spores", "缝合孢子");
  SimplifiedChineseLanguagePack.SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Stag Beetle", "锹甲");
  // This line and the next two pair their names with Chinese renderings built from sound rather
  // than meaning. Their Chinese text therefore cannot be derived from any other entry.
  SimplifiedChineseLanguagePack.SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Nidhogg", "尼德霍格");
  SimplifiedChineseLanguagePack.SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Ratatoslk", "拉塔托斯克");
  SimplifiedChineseLanguagePack.SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Vedrfolnir", "韦德弗尔尼尔");
  SimplifiedChineseLanguagePack.SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Mantis shrimp", "螳螂虾");
  SimplifiedChineseLanguagePack.SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Shaman Totem", "萨满图腾");
  SimplifiedChineseLanguagePack.SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Blood Fox", "血魇狐");
  SimplifiedChineseLanguagePack.SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Baron Slug", "蛞蝓男爵");
  SimplifiedChineseLanguagePack.SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Puppet", "人偶");
  // The four Puppeteer entries share an English prefix, but each has its own unrelated Chinese
  // name. The shared prefix therefore has no shared translation, and any further Puppeteer variant
  // needs a full line of its own.
  SimplifiedChineseLanguagePack.SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Puppeteer Happy", "愚笑假偶");
  SimplifiedChineseLanguagePack.SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Puppeteer Sad", "悲祷瓷人");
  SimplifiedChineseLanguagePack.SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Puppeteer Rage", "怒咆狂铸");
  SimplifiedChineseLanguagePack.SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Puppeteer Fear", "忧惧纸影");
  SimplifiedChineseLanguagePack.SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Jester", "弄臣");
  SimplifiedChineseLanguagePack.SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Bell Toes", "铃铛脚趾");
  SimplifiedChineseLanguagePack.SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Carnival Master", "狂欢剧主");
  SimplifiedChineseLanguagePack.SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Swift", "雨燕");
  SimplifiedChineseLanguagePack.SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Lion", "雄狮");
  SimplifiedChineseLanguagePack.SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Black Panther", "黑豹");
  SimplifiedChineseLanguagePack.SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Triceratops", "三角龙");
  SimplifiedChineseLanguagePack.SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Ink Adder", "墨纹黑蛇");
  SimplifiedChineseLanguagePack.SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Hunter Dove", "猎鸠");
  SimplifiedChineseLanguagePack.SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Mosquito Duke", "骨蚊公爵");
  SimplifiedChineseLanguagePack.SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Crocodile", "鳄鱼");
  SimplifiedChineseLanguagePack.SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Hallucination Moth", "催幻绒蛾");
  SimplifiedChineseLanguagePack.SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Devourer World", "吞世魔");
  SimplifiedChineseLanguagePack.SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Slime", "史莱姆");
  SimplifiedChineseLanguagePack.SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Bone Cicada", "骨翅蝉");
  // This is the second pattern entry and is built like "Broken {0}": the marker stays last on both
  // sides, after "Pure " in the English and after 纯洁 in the Chinese. The fixed "Pure Pelt" entry
  // below uses the same 纯洁 prefix, so the pattern and the fixed name read alike.
  SimplifiedChineseLanguagePack.SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Pure {0}", "纯洁{0}");
  SimplifiedChineseLanguagePack.SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Honey Badger", "蜜獾");
  SimplifiedChineseLanguagePack.SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Hyena", "鬣狗");
  SimplifiedChineseLanguagePack.SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Tailsaur Fiend", "尾蜥恶犾");
  SimplifiedChineseLanguagePack.SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Snail", "蛞蝓");
  SimplifiedChineseLanguagePack.SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Pure Pelt", "纯洁毛皮");
  SimplifiedChineseLanguagePack.SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Lobster", "龙虾");
  SimplifiedChineseLanguagePack.SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Crab", "螃蟹");
  SimplifiedChineseLanguagePack.SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Siren", "塞壬");
  SimplifiedChineseLanguagePack.SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Armored catfish", "非洲骨鲶");
  SimplifiedChineseLanguagePack.SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Parrot", "鹦鹉");
  SimplifiedChineseLanguagePack.SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Giraffe", "长颈鹿");
  SimplifiedChineseLanguagePack.SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Hermit Crab", "寄居蟹");
  SimplifiedChineseLanguagePack.SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Marvelous bear", "神奇的熊");
  SimplifiedChineseLanguagePack.SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Puppet Tail", "断线的尾巴");
  SimplifiedChineseLanguagePack.SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Aborted Idol", "畸胎圣像");
  SimplifiedChineseLanguagePack.SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Blood Bolete", "吸血牛肝菌");
  SimplifiedChineseLanguagePack.SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Cheetah", "猎豹");
  SimplifiedChineseLanguagePack.SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Ostrich", "鸵鸟");
  SimplifiedChineseLanguagePack.SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Rageclaw Crabspider", "怒爪蟹蛛");
  SimplifiedChineseLanguagePack.SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Kampert", "坎珀特");
  SimplifiedChineseLanguagePack.SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Mercenary Squirrel", "松鼠雇佣兵");
  SimplifiedChineseLanguagePack.SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Silverfish", "蠹虫");
  SimplifiedChineseLanguagePack.SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Rat Emperor", "鼠皇");
  SimplifiedChineseLanguagePack.SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Gibbon", "长臂猿");
  SimplifiedChineseLanguagePack.SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Card Sorcerer", "牌术士");
  SimplifiedChineseLanguagePack.SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "White Wolf", "白狼");
  SimplifiedChineseLanguagePack.SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Crystalline Orchid", "脆晶兰");
  SimplifiedChineseLanguagePack.SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Silly Roe Deer", "傻狍子");
  SimplifiedChineseLanguagePack.SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Seagull", "海鸥");
  SimplifiedChineseLanguagePack.SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Antling", "蚍蜉");
  SimplifiedChineseLanguagePack.SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Parasite Crab", "寄生沙蟹");
  SimplifiedChineseLanguagePack.SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Worm", "蠕虫");
  SimplifiedChineseLanguagePack.SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Sand Worm", "沙海蠕虫");
  // "White Wolf Cub" is listed apart from "White Wolf", and "Deformed Antler Elk Cub" apart from
  // "Deformed Antler Elk". In each pair the cub's Chinese is the adult's Chinese plus 崽 or 幼崽, so
  // a new Chinese name for an adult needs the matching cub line changed too.
  SimplifiedChineseLanguagePack.SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "White Wolf Cub", "白狼崽");
  SimplifiedChineseLanguagePack.SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Deformed Antler Elk", "畸角鹿");
  SimplifiedChineseLanguagePack.SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Deformed Antler Elk Cub", "畸角鹿幼崽");
  SimplifiedChineseLanguagePack.SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Shoebill", "鲸头鹳");
  SimplifiedChineseLanguagePack.SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Moth Dragon", "天蛾龙");
  SimplifiedChineseLanguagePack.SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Boar", "野猪");
  SimplifiedChineseLanguagePack.SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Owl", "猫头鹰");
  SimplifiedChineseLanguagePack.SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Anglerfish", "鮟鱇鱼");
  SimplifiedChineseLanguagePack.SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Shrubgrass", "灌草");
  SimplifiedChineseLanguagePack.SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Pistol Shrimp", "鼓虾");
  SimplifiedChineseLanguagePack.SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Sakura Cat", "樱绮猫");
  SimplifiedChineseLanguagePack.SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Skeleton Sellsword", "骷髅佣兵");
  SimplifiedChineseLanguagePack.SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Acacia", "金合欢树");
  SimplifiedChineseLanguagePack.SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Komodo Dragon", "科莫多巨蜥");
  SimplifiedChineseLanguagePack.SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Rafflesia", "大王花");
  // This is the last entry of the region. New cards can be added after it with the same identifier
  // and null member type as the calls above.
  SimplifiedChineseLanguagePack.SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Centipede", "蜈蚣");
#endregion
  }
}
