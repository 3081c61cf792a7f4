/*
 * Translates parts of the game's English text into Chinese when a Chinese language is active, in
 * two independent ways. A Harmony prefix runs before ChallengeDisplayerPlus.DisplayText and
 * rewrites the English "Incompatible with: " lead-in of its incompatibility argument into a
 * Simplified or Traditional Chinese one, keeping the challenge name after it.
 * AbilityTranslations.Init hands a fixed list of English names and their Chinese text to
 * SimplifiedChineseLanguagePackPlugin.Translate, one pair per call. The two parts share no state:
 * the patch reads Localization.CurrentLanguage on each call, and Init does nothing until something
 * calls it.
 */
using System;
using HarmonyLib;
using InscryptionAPI.Ascension;
using SimplifiedChineseLanguagePack;

namespace GALROVIA
{
    /// <summary>
    /// Harmony attaches this class's Prefix to the method named by the string "DisplayText". The
    /// compiler does not check that name, so if the method on ChallengeDisplayerPlus is renamed,
    /// the lookup fails when the patch is applied rather than at build time.
    /// </summary>
    [HarmonyPatch(typeof(ChallengeDisplayerPlus), "DisplayText")]
    public static class ChallengeDisplayerPlusPatch
    {
        /// <summary>
        /// Harmony binds the ref parameter to the original method's argument by its name, so the
        /// parameter must stay spelled "incompatibility". Assigning to it changes the text the
        /// original method receives. Because the prefix returns void, it never skips the original,
        /// which always runs after it.
        /// </summary>
        private static void Prefix(ref string incompatibility)
        {
            // Null or empty text is left as it is. Checking this first also keeps the StartsWith
            // call below from running on null, which would throw.
            if (string.IsNullOrEmpty(incompatibility)) return;

            // Only text that begins with this exact, case-sensitive English lead-in is changed.
            // Anything else passes through untouched, including text this prefix has already
            // rewritten, since that no longer starts with the English words.
            if (!incompatibility.StartsWith("Incompatible with: ")) return;

            // Cuts off the 19-character lead-in, so "Incompatible with: Foo" gives "Foo". Text
            // that is only the lead-in gives an empty name, and the result is then the Chinese
            // lead-in alone. The literal appears twice, so changing one copy without the other
            // would cut at the wrong place.
            string challengeName = incompatibility.Substring("Incompatible with: ".Length);

            // The language is read on each call, so a change of language shows on the next
            // display. Any language other than the two Chinese ones keeps the English text
            // unchanged.
            if (Localization.CurrentLanguage == Language.ChineseSimplified)
            {
                // The Simplified Chinese lead-in replaces the English one. The challenge name is
                // appended as it came in and is not translated here.
                incompatibility = "与以下挑战互斥：" + challengeName;
            }
            else if (Localization.CurrentLanguage == Language.ChineseTraditional)
            {
                // The same rewrite, using the Traditional Chinese form of the lead-in.
                incompatibility = "與以下挑戰互斥：" + challengeName;
            }
        }
    }
}


namespace EvleTia
{   
    /// <summary>
    /// This class holds the English-to-Simplified-Chinese pairs for ability and slot names. All of
    /// them are registered under the single key "GALROVIA".
    /// </summary>
    public static class AbilityTranslations
    {
        /// <summary>
        /// Each call registers one pair with the language pack. The method keeps no record of
        /// having run, so a second call repeats every registration, and what happens to a repeat is
        /// up to the pack.
        /// </summary>
        public static void Init()
        {
            SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Ring Fort", "环形之壁");

    // Every call after this one follows the same shape: the same "GALROVIA" key, null as the second
    // argument, then the English name and its Chinese text.
    SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Dragon's Rumble", "龙吟");
    SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Blood Recompense", "分解者");
    SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Royalty", "王族");
    SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Martyr's Sting", "自杀刺");
    SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Hive Will", "蜂群意志");
    SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Retribution", "报偿");
    SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Wind's Blessing", "风神祝福");
    SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Tempest", "飓风打击");
    SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Cunning", "狡诈");
    SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Wolf and Warg", "狼狈为奸");
    SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Greed's Sin", "贪婪之罪");
    SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Bloodlust Rising", "吞噬");
    SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Immolate", "焚尽");
    SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Inferno", "炼狱");
    SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Deadly Fang", "毒牙");
    SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Death Spray", "死亡喷射");
    SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Blaze", "烈火");
    SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Poison", "剧毒");
    SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Gluttony", "暴食");
    SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Strafe Strike", "奔袭");
    SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Infinite", "无尽");
    SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Random", "不定");
    SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Penalty", "代价");
    SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Blood Strike", "血袭");
    SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Writhe", "挣扎");
    SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Proliferation", "增殖");
    SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Entangle", "纠缠");
    SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Pitfall Trap", "诱杀");
    SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Cache", "藏秘");
    SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Bones Feast", "吞骨殆尽");
    SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Collect Bones", "拾骨");
    SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Crimson Rush", "猩红狂袭");
    SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Fileswarm", "蝇群");
    SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Bones Armored", "坚骨硬甲");
    SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Incorporal", "无形之物");
    // This "Slot" entry and the two later ones (Startled Slot, Hallucination Slot) all end their
    // Chinese text with the same character, so a new slot name would follow that pattern.
    SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Submerge Slot", "水袭格");
    SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Perseverance", "坚定");
    SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Shell Defense", "硬壳防护");
    SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Bloody Gear", "猩红齿");
    // "Blood" is registered on its own, separate from longer names that start with it, such as
    // Blood Strike and Blood Acolyte. Each of these is an independent pair.
    SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Blood", "血腥");
    SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Gorebound", "血腥结合");
    SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Bone Devourer", "食骨者");
    SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Fighter", "斗士");
    SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Annihilation", "终焉");
    SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Balance", "平衡");
    SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Flying Strike", "腾飞打击");
    SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Prosperity", "繁荣");
    SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Coiled", "蓄势");
    // Oak, BonesCarnival and Cenotaph here, and Gnome further down, share the same two-character
    // Chinese ending, unlike the other entries.
    SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Oak", "橡树之奖");
    // Unlike most entries, this English key has no space between its words, and neither does
    // RagePuppeteer. Translate receives the string exactly as written, so a spaced form would be a
    // different string.
    SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "BonesCarnival", "骨宴之奖");
    SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Cenotaph", "铭墓之奖");
    SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Blood Acolyte", "血徒");
    // Slow and Slow Strike are two separate pairs. The Chinese for the longer name begins with the
    // Chinese for the shorter one.
    SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Slow", "缓慢");
    SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Slow Strike", "缓慢打击");
    SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Healing Armor", "再愈之甲");
    SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Puppeteer", "操偶师");
    // Each Puppet entry (Happy, Sad, Fear, Rage, Rejection) uses the same Chinese lead followed by
    // an underscore. The underscore is part of the registered text.
    SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Puppet Happy", "傀儡_喜");
    SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Memorial", "纪念品");
    SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Puppet Sad", "傀儡_哀");
    SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Denial", "套中人");
    SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Puppet Fear", "傀儡_惧");
    SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "RagePuppeteer", "上位者");
    SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Puppet Rage", "傀儡_怒");
    SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Stubborn Resistance", "负隅顽抗");
    SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Puppet Rejection", "傀儡_狂欢");
    SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Carnival Master", "狂欢之主");
    // Bell Toes and Toe Bell are two distinct entries whose English words swap order, and their
    // Chinese forms swap their two halves the same way.
    SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Bell Toes", "脚趾铃铛");
    SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Toe Bell", "铃铛脚趾");
    SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Speed", "极速");
    SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Raid", "突袭");
    SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Blitz", "闪袭");
    SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Redirect Strike", "转向直击");
    SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Diagonal Block", "对角格挡");
    SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Bone Strike", "骨袭打击");
    SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Sweep", "横扫");
    SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Vampire", "吸血鬼");
    SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Frenzy", "狂热");
    SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Hallucinogenic", "迷幻粉");
    SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Death Roll", "死亡翻滚");
    SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Devouring Maw", "吞世之胃");
    SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Split", "分裂");
    SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Double Draw", "二连抽");
    SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Enrage", "激怒");
    SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Arbiter", "仲裁者");
    SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Startled Slot", "恐惧格");
    SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Hallucination Slot", "迷幻格");
    SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Water Music", "水之歌");
    SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Imitator", "模仿者");
    SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Molting", "蜕壳");
    SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Osteophagia", "食骨癖");
    SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Sage", "慧者");
    SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Wondrous Brush", "妙笔");
    SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Twisted Growth", "畸形成长");
    SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Lightning", "风驰电掣");
    SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Forced March", "急行军");
    SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Armor Strike", "硬壳打击");
    SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Enrage Armor", "愤怒之甲");
    SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Fatal Bargain", "致命交易");
    SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Hover", "盘旋");
    SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Brittle Copy", "脆弱的同盟");
    SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Endless Breeding", "繁育永续");
    SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Pack Thief", "背包窃贼");
    SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Undying Rest", "永息不灭");
    SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Fragile", "易碎品");
    SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Blood Dependency", "血液依赖");
    SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Vanishing Act", "大变活人");
    SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Card Steal", "窃牌");
    SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Stress Response", "应激反应");
    SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Death Burst", "横尸当场");
    SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Opportunist", "见风使舵");
    SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Deathborn", "向死而生");
    SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Parasite", "寄生虫");
    SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Decay", "腐坏");
    SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Malformed Spikes", "畸形尖刺");
    SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Ambush", "伺机而动");
    SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Opportunist Strike", "投机打击");
    SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Central Strike", "中心打击");
    SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Bait", "诱饵");
    SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Instinctive Containment", "本能遏制");
    SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Gnome", "地灵之奖");
    SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Bloomguard", "花叶守护");
    SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Ants Fall", "蚂蚁掉落");
    SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Force Entry", "强悍登场");
    SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Foul Stench", "恶臭散发");
    // This is the last pair. Each English name appears only once in the list, so a new name is
    // added as one more call of the same shape.
    SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Miser", "财奴");
        }
    }
}
