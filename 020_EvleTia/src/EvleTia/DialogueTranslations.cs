/*
 * Hands a long, fixed list of English dialogue and card lines, each paired with Chinese text, to
 * the language pack plugin's Translate method. There is one call per line, all made from a single
 * static Init method. Init runs the calls top to bottom with no branching, so the order of the
 * source lines is the order in which Translate receives them. The class keeps no fields of its
 * own, so everything Init does reaches the plugin through these calls. Some English lines are
 * passed more than once, a few of them with different Chinese text, and how that is resolved is
 * left entirely to Translate.
 */
using System.Linq;
using SimplifiedChineseLanguagePack;
namespace EvleTia
{
    /// <summary>
    /// Declared static with no fields, so there is no instance to create and no table kept here,
    /// and the calls inside Init are the whole effect of the class. Nothing guards against Init
    /// being run twice, in which case every call below is made again with identical arguments.
    /// </summary>
    public static class DialogueTranslations
    {


        /// <summary>
        /// Makes every call in one straight pass, with no loops, branches, returned values or
        /// caught exceptions. If any call throws, the exception leaves Init at that point and none
        /// of the later lines reach Translate. The position of a line therefore decides whether a
        /// failure earlier in the list affects it.
        /// </summary>
        public static void Init()
        {

            // All entries follow the same shape. The first two arguments are always "GALROVIA" and
            // null, the third is the English line and the fourth is its Chinese text. New entries
            // should keep that order and those first two arguments.
            SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "A new cycle begins... Even death can give birth to new life.", "一个新的循环……死亡亦能孕育新生。");

            // From here on the class is written with its namespace in front. That namespace is
            // also imported at the top, so this longer form and the short one used just above name
            // the same Translate method. Either form can be used for new lines without changing
            // what is called.
            SimplifiedChineseLanguagePack.SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "It departs, leaving its enemies to suffer the consequences. But the Ring never ends, and neither does its return.", "它离开了，为敌人带来惨痛的代价。但环永不止息，它会再次归来。");

            // Worked example of the argument positions: the third argument is the English sentence
            // starting "A pitiful creature", and the fourth is its Chinese text. Swapping the two
            // literals would still compile, because both are strings, but Translate would then get
            // the Chinese text in the English position.
            SimplifiedChineseLanguagePack.SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "A pitiful creature... yet this time, it managed to protect everything.", "可悲的生物……但这一次，它成功守护了一切。");

            // Punctuation is part of each literal and is passed unchanged. The English ends with
            // an ASCII question mark and the Chinese with a full-width one, and neither is
            // normalised here.
            SimplifiedChineseLanguagePack.SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "This... this is impossible?", "这……这怎么可能？");

            //王蜂被选择卡牌对话部分
            //输出1
            SimplifiedChineseLanguagePack.SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "They always attack at the cost of their own lives.", "它们总是舍命攻击。");

            // Belongs to the group under the heading comment above, but that grouping exists only
            // in comments and layout. Each call is an independent statement, so a line can move
            // between groups without any change to its arguments.
            SimplifiedChineseLanguagePack.SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "They will give everything for their loyalty.", "它们会为了忠诚而奉献一切。");

            // Nothing Translate might return is used anywhere in Init, so deleting a call drops
            // only that one pairing. The neighbouring calls do not depend on it, except where the
            // same English text is repeated further down.
            SimplifiedChineseLanguagePack.SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Her massive body symbolizes the nobility within the hive.", "她硕大的身躯代表着她在蜂群中的尊贵。");

            SimplifiedChineseLanguagePack.SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "She shall lead her swarm to victory.", "她会带领自己的子民走向胜利。");


            // Here the English ends with a full stop and the Chinese has no closing punctuation,
            // as on several lines nearby. The two literals are independent arguments, and nothing
            // in this method compares or aligns their endings.
            SimplifiedChineseLanguagePack.SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "A pitiful creature. Its right to fly was taken from it by those who abused it.", "一个可怜的生物，因遭受施暴从而失去了飞翔的权利");
            SimplifiedChineseLanguagePack.SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "It makes all who commit violence pay the price.", "它会让所有施暴者付出代价");

            // Lines like this one carry a single sentence in each language, but a literal may hold
            // several sentences. The number of sentences has no effect on the call, since each
            // literal is one string argument.
            SimplifiedChineseLanguagePack.SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "They are the rulers of the sky, destroying enemies with hurricanes.", "它们是天空的霸主，以飓风摧毁敌人");

            SimplifiedChineseLanguagePack.SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "It spreads its wings, sending creatures soaring into the sky.", "它展开双翼，令生物翻飞而起");

            // The fourth argument need not be a word-for-word rendering; it is whatever literal is
            // written in the same call. The pairing with the English exists only because both sit
            // in one call, so editing the Chinese never changes which English line it belongs to.
            SimplifiedChineseLanguagePack.SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "The wind god rejects your gift. It will soar by its own power.", "风神拒绝了你的恩赐，并决定自己乘风而起");

            // Adding another line to this group takes one more call in exactly this form. Nothing
            // is counted, indexed or listed elsewhere in this file, so no other part of Init has
            // to change.
            SimplifiedChineseLanguagePack.SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "It spreads its wings, but they have long been broken.", "它试图扇动翅膀，但它们早已满目疮痍");

            //狼之所至，狈影随行
            SimplifiedChineseLanguagePack.SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Where the Wolf treads, the Wrag is near.", "狼之所至，狈影随行");

            //一个狡诈并且只在传说中出现的造物
            SimplifiedChineseLanguagePack.SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "A cunning creature that exists only in legends.", "一个狡诈并且只在传说中出现的造物");
            //它剧毒裹身，最好不要靠近
            SimplifiedChineseLanguagePack.SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "It is cloaked in venom — keep your distance.", "它剧毒裹身，最好不要靠近");
            //现在它几乎什么都能吃下
            SimplifiedChineseLanguagePack.SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Right now, it could swallow anything.", "现在它几乎什么都能吃下");
            //它是火焰的掌控者，连地狱都畏惧于它
            SimplifiedChineseLanguagePack.SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "It commands the flames — even Hell fears it.", "它是火焰的掌控者，连地狱都畏惧于它");
            //小心它的角，有时候总是非常致命
            SimplifiedChineseLanguagePack.SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Watch its horns,sometimes they strike true.", "小心它的角，有时候总是非常致命");
            //我真不知道该不该让你选择它...
            SimplifiedChineseLanguagePack.SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "I really don't know if I should let you pick this one...", "我真不知道该不该让你选择它...");
            //它永远不懂得知足
            SimplifiedChineseLanguagePack.SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "It never knows contentment.", "它永远不懂得知足");
            //想要使用它，总得付出点什么
            SimplifiedChineseLanguagePack.SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "To make it obey you, you must pay a price.", "想要使用它，总得付出点什么");

            //再生
            //它已经习惯了活着，因此挣扎求生
            SimplifiedChineseLanguagePack.SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Habituated to life, he struggles on.", "它已经习惯了活着，因此挣扎求生");

            //活动卡牌对话
            SimplifiedChineseLanguagePack.SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Attack with care. More of its kind may lurk in the dark.", "谨慎攻击，你并不知道黑暗里还有多少一样的猫");

            // Short or long, every English line goes through the same call, with no trimming or
            // length check in this method. Any spaces inside the quotes, leading or trailing,
            // would be passed along as part of the text.
            SimplifiedChineseLanguagePack.SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Little aggression, but entanglement brings trouble.", "它几乎没有攻击性，但是被缠上总会很麻烦");

            SimplifiedChineseLanguagePack.SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "It did nothing. The insects fell in of their own accord.", "它什么也没做，这些虫子是自己进去的");

            // The apostrophe in the English needs no escape inside a C# regular string literal;
            // only a double quote or a backslash would. The Chinese ends with a full-width
            // question mark followed by a full-width exclamation mark.
            SimplifiedChineseLanguagePack.SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "What's this?!", "这是什么鬼？！");

            // Another apostrophe in the English text. A line containing an ASCII double quote
            // would need it escaped or a verbatim literal, whereas the curly quotes used later in
            // the Chinese text need neither.
            SimplifiedChineseLanguagePack.SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "What good do you think I have to offer you?", "你难道觉得我会给你什么好东西吗？");

            //牵牛花
            //繁花与荆棘掩藏着邪神之骨
            SimplifiedChineseLanguagePack.SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Blooms and thorns hide an old‑god's bone.", "繁花与荆棘掩藏着邪神之骨");

            //它是冰河世纪的遗魂，藏在雨林深处的秘宝
            SimplifiedChineseLanguagePack.SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Ice‑age ghost, keeper of old rainforest secrets.", "它是冰河世纪的遗魂，藏在雨林深处的秘宝");

            // This line and the next share their opening English words and differ only after them.
            // Each full sentence is its own third argument, so both calls are needed and one
            // cannot stand in for the other.
            SimplifiedChineseLanguagePack.SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Your creatures have all been driven wild by this.", "你的造物们因此激发了野性");
            SimplifiedChineseLanguagePack.SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Your creatures are purged of impurity and grow stronger.", "你的造物们洗涤杂质，并且变得更加强大");

            //一根骨头
            SimplifiedChineseLanguagePack.SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "It carries bone back to its nest.", "它会将骸骨带回自己的巢穴");

            // The English ellipsis is three ASCII full stops, while the Chinese uses full-width
            // commas. Each literal's characters are exactly what gets passed, so an editor that
            // swaps in typographic ellipses or quotes changes the argument even when the text
            // looks the same.
            SimplifiedChineseLanguagePack.SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "One, two... or maybe more?", "一只，两只，或许更多？");

            SimplifiedChineseLanguagePack.SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "They feed on carrion. They are everywhere.", "它们以腐肉为食，无处不在");

            //牵牛花活动卡牌对话
            SimplifiedChineseLanguagePack.SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "You really think this will work?", "你真觉得这会成功？");

            // Both literals here end with three ASCII full stops rather than a single ellipsis
            // character. Elsewhere in the list the Chinese sometimes uses the single character
            // instead, and each form is passed as written.
            SimplifiedChineseLanguagePack.SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Attracted some annoying stuff...", "招来了一些惹人烦的东西...");

            SimplifiedChineseLanguagePack.SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "The creatures shrink from it in fear.", "造物们都对它望而生畏");

            // Two exclamations in one English literal still make one third argument, because the
            // call does not split a line into sentences.
            SimplifiedChineseLanguagePack.SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Join me! Become part of me!", "加入我！成为我！");

            SimplifiedChineseLanguagePack.SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "This time, it answers more than a call.", "它这次不再只是听从召唤");
            //摸牌后提示音报幕：
            SimplifiedChineseLanguagePack.SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "You pick!", "你来选择！");
            // Each short cry is its own call, like its neighbour above. Init makes no link between
            // consecutive lines, so a line that is meant to follow another must still be written
            // out in full here.
            SimplifiedChineseLanguagePack.SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "We stitch!", "我们缝合！");

            // The three prompts starting here differ only in their last word, and each is a
            // separate English argument. A further prompt of the same kind would need its own call
            // in the same shape.
            SimplifiedChineseLanguagePack.SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Choose your stats.", "选择你的属性");
            SimplifiedChineseLanguagePack.SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Choose your cost.", "选择你的成本");
            SimplifiedChineseLanguagePack.SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Choose your sigils.", "选择你的印记");

            SimplifiedChineseLanguagePack.SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Not enough! We need more!", "不够！我们需要更多！");
            // Compare the later English line "See you next time!": the wording differs, so the two
            // are unrelated third arguments even though their sense is close, and each has its own
            // Chinese text.
            SimplifiedChineseLanguagePack.SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Come back next time!", "下次再来！");
            //我真的很讨厌它们
            SimplifiedChineseLanguagePack.SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "I really hate them.", "我真的很讨厌它们");
            //当你没有牺牲物可选时，无法抽取的回应
            SimplifiedChineseLanguagePack.SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Sorry. You can't draw anymore.", "抱歉，不准抽牌");
            SimplifiedChineseLanguagePack.SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "What did you do?", "你干了什么？");

            //钓鱼达人
            SimplifiedChineseLanguagePack.SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Never mind. The Angler should like this.", "算了，钓鱼人应该会喜欢的");
            //卡牌描述文本
            SimplifiedChineseLanguagePack.SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "It is fiercely competitive and always seeks to prove itself against its opponents.", "它拥有极强和好胜心，时常想与对手一决胜负");
            // Two English sentences are passed together as one argument, and the Chinese literal
            // joins them into one clause with a comma.
            SimplifiedChineseLanguagePack.SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Beware its fists. They often seek a one-hit kill.", "当心它的拳头，它们总是追求一击毙命");

            SimplifiedChineseLanguagePack.SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "You can't smoke this.", "你不能抽这个");

            // A long sentence is still one literal. Splitting it across two calls would pass two
            // shorter third arguments instead of this one string.
            SimplifiedChineseLanguagePack.SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "A shaman totem standing on the battlefield, its power enough to awaken the most primal instincts.", "矗立于战场上的萨满图腾，其蕴含的力量足以唤起最原始的本能");

            SimplifiedChineseLanguagePack.SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "It hungers. It thirsts.", "它正在渴望，它正在渴求");
            SimplifiedChineseLanguagePack.SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "It moves slowly, but it is enough to hold the enemy back.", "它虽说行动缓慢，但也足够拖住敌人");

            //小丑MIX角色
            SimplifiedChineseLanguagePack.SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Joy, anger, sorrow, fear—it smiles foolishly, it sneers.", "喜怒哀惧，它在愚笑，它在嗤笑");
            // This line and its neighbours begin with the same English words followed by an em
            // dash, which is a single typographic character rather than two hyphens. Each
            // continues differently, so all of them are distinct third arguments and every call is
            // needed.
            SimplifiedChineseLanguagePack.SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Joy, anger, sorrow, fear—it weeps bitterly, it prays in grief.", "喜怒哀惧，它在痛哭，它在悲祷");
            SimplifiedChineseLanguagePack.SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Joy, anger, sorrow, fear—it flees, it dreads.", "喜怒哀惧，它在逃避，它在忧惧");
            SimplifiedChineseLanguagePack.SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Joy, anger, sorrow, fear—it roars in rage, it howls in fury.", "喜怒哀惧，它在怒咆，它在怒啸");
            // The English ends with a full-width exclamation mark, while the earlier one in the
            // same string is ASCII. The literal passes both characters exactly as written, so
            // retyping it with two ASCII marks would give a different third argument. The Chinese
            // has no exclamation mark at all.
            SimplifiedChineseLanguagePack.SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "See his toes of bells! See his bells of toes！", "他的脚趾像铃铛，他的铃铛像脚趾");
            // Three ASCII exclamation marks end the English and three full-width ones end the
            // Chinese. The counts match but the characters differ, which matters only within each
            // string.
            SimplifiedChineseLanguagePack.SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Covet joy, abuse wrath, swallow sorrow, bring fear—next comes an endless revelry!!!", "觊觎欢喜，滥用愤怒，吞咽哀伤，带来恐惧，接下来是永不停息的狂欢！！！");
            SimplifiedChineseLanguagePack.SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Its performance has come to an end.", "它的演出已然落幕");
            SimplifiedChineseLanguagePack.SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "It is like a lone commander...", "它如同一个光杆司令般怒咆");
            SimplifiedChineseLanguagePack.SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "It is extremely fast. Enemies had better beware its assault.", "它的速度极快，敌人可得当心它的攻势了");
            // The English here has no closing full stop. The literal is passed as it stands, so
            // adding or removing punctuation changes the third argument itself.
            SimplifiedChineseLanguagePack.SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "The mighty lion prefers to eliminate the root of problems rather than solve them", "强壮的雄狮比起解决问题，更会解决问题的源头");
            SimplifiedChineseLanguagePack.SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "It moves so fast none can catch it.", "它的速度快得没有谁能捉住它");
            SimplifiedChineseLanguagePack.SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Its horns can withstand all powerful attacks.", "它的角可以抵挡许多强势的攻击");
            SimplifiedChineseLanguagePack.SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Its body is highly toxic, and it is very difficult to catch.", "它的体表含有剧毒，且十分不易被抓住");
            SimplifiedChineseLanguagePack.SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Its gaze is sharp, and it can often pursue its prey.", "它的眼神锐利异常，对猎物穷追不舍");
            SimplifiedChineseLanguagePack.SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Sharp teeth, biting enemies to death.", "伶牙俐齿，死咬敌人");
            SimplifiedChineseLanguagePack.SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "It does not fight on its own, but the hallucinogenic powder on its body is enough to cloud the mind.", "它虽说不会主动厮杀，但身上的迷粉足以让人神志不清");
            SimplifiedChineseLanguagePack.SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "It hungers. It feeds. It never ends.", "它在饥饿，它在啃食，永无止境");
            SimplifiedChineseLanguagePack.SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Sometimes trouble just keeps multiplying.", "有时候麻烦总是越来越多");
            SimplifiedChineseLanguagePack.SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "There are more and more of them...", "它们变得越来越多了...");
            // The Chinese uses a comma where the English has an ellipsis. The two literals are
            // written separately and need not share punctuation.
            SimplifiedChineseLanguagePack.SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Hiding away... until the ground turns into a graveyard.", "蛰伏，直到地底变成坟墓");
            //鬣狗卡牌，为了宣传
            SimplifiedChineseLanguagePack.SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Not bird, not wolf. What is it? What is it not?", "似鸟非鸟，似狼非狼，它究是何，何究是它");
            SimplifiedChineseLanguagePack.SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "It always likes to provoke powerful creatures.", "它总是喜欢去招惹强大的生物");
            SimplifiedChineseLanguagePack.SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Hyenas always like to travel in packs with their companions.", "鬣狗总是喜欢和它的同伴们成群结队");
            // A question and two sentences are held in one English literal, all passed as one
            // argument. Nothing in this method reads or acts on the game terms mentioned in the
            // text.
            SimplifiedChineseLanguagePack.SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Surprised? My overkill damage can reach your hand now. Be careful with your first card.", "很意外吗？我的溢出伤害现在也对你有效了，小心你的第一张手牌");
            // A proper name sits inside the English line, with a separate rendering of it inside
            // the Chinese. Both are ordinary characters in their literals and are passed like any
            // other text.
            SimplifiedChineseLanguagePack.SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Arloph Sterling, the Dark Arbiter Beast, also known as the Tailsaur Fiend.", "阿尔洛浦·斯特林，暗黑的仲裁之兽，又称之为尾蜥恶犾");
            SimplifiedChineseLanguagePack.SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Given the chance, they will heal.", "只要有机会，它终会痊愈");
            SimplifiedChineseLanguagePack.SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Its hard shell blocks attacks, and its claws can pin enemies.", "它的壳无坚不摧，它的钳无物不碎");
            SimplifiedChineseLanguagePack.SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "It will keep holding on until the eve of victory.", "它会一直坚持，直到胜利的朝夕");

            SimplifiedChineseLanguagePack.SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "I love you. Beneath the waves, I hide a kiss and a heart.", "我爱你，在水下，我藏着一个吻和一颗心");

            // Identical to the next call in all four arguments, so Translate is called twice in a
            // row with the same data. Nothing in Init removes the repeat, and what a second
            // identical call does is up to Translate.
            SimplifiedChineseLanguagePack.SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "A parrot that loves to mimic—is it a bit too noisy?", "一个爱模仿的鹦鹉，但似乎有点太吵了？");
            SimplifiedChineseLanguagePack.SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "A parrot that loves to mimic—is it a bit too noisy?", "一个爱模仿的鹦鹉，但似乎有点太吵了？");

            SimplifiedChineseLanguagePack.SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "A tall giraffe... it seems to be craving bones?", "一只高大的长颈鹿，它似乎正在渴望骨头？");

            SimplifiedChineseLanguagePack.SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "This hermit crab is looking for its shell.", "这只寄居蟹正在寻找自己的壳");

            //熊奇迹卡牌对话
            SimplifiedChineseLanguagePack.SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Though never trained by a master, his innate magic compels him to draw wonders.", "他并非大师门下，但他的魔法天赋依然驱使他画出了不可思议的东西");

            SimplifiedChineseLanguagePack.SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Viska's mind is filled with mad whispers, and they grow worse as its flesh grows.", "维斯卡的脑子里全是痴语，这会伴随它血肉的生长愈演愈烈");

            // The em dash in the English is one character, and the Chinese has no counterpart to
            // it. The strings are independent, so no character in one has to line up with the
            // other.
            SimplifiedChineseLanguagePack.SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "The cheetah is swift as lightning—a hundred meters in a flash.", "猎豹的速度风驰电掣，百米犹如一瞬");

            SimplifiedChineseLanguagePack.SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "It's different from other birds—you'd better watch out for those legs of its.", "它其他的鸟不同，你可得小心它的那双粗壮的大腿了");

            // This line and the next read as a pair, the second starting where the first leaves
            // off. Each is still a separate call carrying its own full strings.
            SimplifiedChineseLanguagePack.SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Don't touch it... The stimulation of blood will only make it grow larger and larger.", "别碰它...鲜血的刺激会让它越长越大");

            SimplifiedChineseLanguagePack.SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Sometimes, even without blood...", "有时候，哪怕无需鲜血的滋养...");

            SimplifiedChineseLanguagePack.SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "It seems to be in a constant state of rage, eager to tear its enemies apart...", "它似乎无时无刻处于愤怒状态，渴望将敌人撕碎...");
            //摆烂虫
            SimplifiedChineseLanguagePack.SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Opportunity seldom exists without its toll.", "机会总与代价常相伴");
            //蠹虫团
            SimplifiedChineseLanguagePack.SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Swarms of silverfish forge a fragile alliance.", "成群的蠹虫，结成了脆弱的同盟");

            SimplifiedChineseLanguagePack.SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "No... they've already overrun everything.", "不...它们早已泛滥成灾");
            // The comma in the middle of the English is part of the text, not an argument
            // separator, because it sits inside the quotes.
            SimplifiedChineseLanguagePack.SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Shed the mortal shell, the great claw falls.", "褪凡壳，巨爪落");
            SimplifiedChineseLanguagePack.SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Its eerie long arms can reach anything it wants.", "它诡异的长臂可以够到它想要的任何东西");

            SimplifiedChineseLanguagePack.SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "It always comes and goes like a ghost. Who knows what else it can conjure up?", "它总是神出鬼没，谁又能知道它会变出什么呢");

            SimplifiedChineseLanguagePack.SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "It is a born killing machine. Without killing, it has no meaning.", "它就是天生的杀戮机器，没有杀戮，它就失去了意义");

            SimplifiedChineseLanguagePack.SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "This dazzling beauty is its final elegy.", "这绚烂之美是它最后的哀歌");

            SimplifiedChineseLanguagePack.SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Foolish and foolish roe deer, at least he knows how to escape.", "愚蠢至极的傻狍子，至少它还知道怎么逃跑");
            //海鸥
            SimplifiedChineseLanguagePack.SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "A weathervane seagull, it has truly mastered the pirates' ways.", "见风使舵的海鸥，深得海盗们的精髓");

            SimplifiedChineseLanguagePack.SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Frail and unknowing, yet they never yield.", "纵然弱小愚昧，亦无退缩之意");

            // Two ASCII ellipses sit inside one English sentence, with matching ones in the
            // Chinese. The whole sentence is still a single argument.
            SimplifiedChineseLanguagePack.SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Strange... nature does not allow this, yet they have indeed achieved some form of symbiosis...", "真奇怪...自然并不允许如此，但它们的确达成了某种共生...");

            SimplifiedChineseLanguagePack.SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "It seems to have had a strong urge to attack since it was young.", "它似乎从小就有极强的攻击欲望");

            SimplifiedChineseLanguagePack.SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "This little elk's antlers look a bit strange.", "这只小鹿的角看上去有点奇怪");

            // The Chinese ends with an ASCII question mark where most lines use the full-width
            // form. Each literal keeps whichever character was typed.
            SimplifiedChineseLanguagePack.SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "What a pair of terrifying antlers... How did it ever grow them?", "这真是一对可怕的角...它究竟是如何长的?");

            SimplifiedChineseLanguagePack.SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "The two-faced shoebill is waiting for its next prey.", "表里不一的鲸头鹳，它正在等待下一个猎物");

            SimplifiedChineseLanguagePack.SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Do you believe this is all this abomination is capable of?", "你觉得这就是这种邪恶生物的极限了吗?");

            SimplifiedChineseLanguagePack.SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Sorry, did I embarrass you?", "抱歉，我有让你难堪吗?");

            SimplifiedChineseLanguagePack.SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "I hope I'm the card you need.", "我希望我是你需要的牌");

            SimplifiedChineseLanguagePack.SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "I hope you have fun!", "希望你玩得开心");

            SimplifiedChineseLanguagePack.SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "I'll do my best!", "我会尽力的!");

            SimplifiedChineseLanguagePack.SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Nice play, buddy!", "打得真好，伙计!");

            // The name in this English line also appears in a greeting further down. Each
            // occurrence sits in its own literal with no shared constant, so changing the name
            // means editing every string that contains it.
            SimplifiedChineseLanguagePack.SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Shrubgrass incoming!", "灌草来袭!");

            SimplifiedChineseLanguagePack.SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Buddy, I'm so glad I could take that hit for you.", "伙计，真庆幸我帮你挡下来了");

            SimplifiedChineseLanguagePack.SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "I'm just glad it wasn't you who got hurt.", "真高兴受伤的不是你");

            // Same English as a later call among the bear lines, but with different Chinese text.
            // In order, this call passes "Ouch!" with one Chinese string and the later call passes
            // "Ouch!" with another. Whether the later pairing replaces this one, is ignored, or is
            // kept alongside it is decided inside Translate, since Init only makes the calls in
            // sequence.
            SimplifiedChineseLanguagePack.SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Ouch!", "嗷!");

            SimplifiedChineseLanguagePack.SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Will you choose me?", "你选的会是我吗?");

            SimplifiedChineseLanguagePack.SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "I shouldn't get my hopes up.", "我不该抱有太大期待");

            SimplifiedChineseLanguagePack.SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Trust your instincts.", "相信你自己的选择");

            SimplifiedChineseLanguagePack.SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Of course, you could choose me too.", "当然，你也可以选择我");

            SimplifiedChineseLanguagePack.SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Is it time for us to say goodbye?", "我们该说再见了?");

            SimplifiedChineseLanguagePack.SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "It's my honor.", "这是我的荣幸");

            SimplifiedChineseLanguagePack.SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "I have no regrets.", "无怨无悔");

            SimplifiedChineseLanguagePack.SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "See you next time!", "下次见!");

            // Another English line that is passed again later with different Chinese text, among
            // the lines after the bear lines. As with the repeated "Ouch!", Init makes both calls
            // in order and leaves the outcome to Translate.
            SimplifiedChineseLanguagePack.SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Good luck!", "祝你好运!");

            SimplifiedChineseLanguagePack.SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Will we make it?", "会成功吗?");

            SimplifiedChineseLanguagePack.SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Or perhaps you don't want to succeed?", "或者你并不想成功?");

            SimplifiedChineseLanguagePack.SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "I'm ready to become even stronger!", "我准备好变得更加强大了");

            SimplifiedChineseLanguagePack.SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Yes, we're here!", "是的，我们在这");

            SimplifiedChineseLanguagePack.SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "How fascinating...", "真是神奇...");

            SimplifiedChineseLanguagePack.SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Goodbye, buddy. I've had a wonderful time with you.", "再见伙计，和你在一起很开心");

            SimplifiedChineseLanguagePack.SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Let's play together again sometime!", "下一次再一起玩吧");

            SimplifiedChineseLanguagePack.SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "I think it's time for me to rest.", "我该休息了");

            SimplifiedChineseLanguagePack.SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Hello! I'm Shrubgrass!", "你好，我是灌草!");

            // The English differs from the later "We're meeting again!", though the Chinese texts
            // are close. Translate receives two unrelated third arguments, so neither line covers
            // the other.
            SimplifiedChineseLanguagePack.SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "It's nice to see you again!", "我们又见面了");

            SimplifiedChineseLanguagePack.SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Choose what you believe is right.", "选择你认为正确的吧");

            SimplifiedChineseLanguagePack.SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Even if you don't choose me, I'll be waiting for our next meeting.", "即便不是我，我也会等待我们的下一次见面");

            //对话素材
            SimplifiedChineseLanguagePack.SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "It always likes to cut corners and charge in recklessly.", "它总是喜欢投机取巧，莽撞过人");

            SimplifiedChineseLanguagePack.SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Its head is always steady, staying perfectly centered.", "它的脑袋十分稳定，一直处于中心位置");

            SimplifiedChineseLanguagePack.SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Its light can lure many creatures close.", "它的灯光可以吸引许多生物的靠近");

            // The comma in the English is followed directly by the next word. Spacing inside the
            // literal is part of the argument, so adjusting it changes the string Translate
            // receives.
            SimplifiedChineseLanguagePack.SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Stay away from it,it's poised to strike.", "别靠近它，它蓄势待发");

            //卡牌对话素材
            SimplifiedChineseLanguagePack.SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Do you like bear paintings?", "你喜欢熊的画吗？");
            SimplifiedChineseLanguagePack.SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "A magical paintbrush will never disappoint you.", "神奇的画笔不会让你失望");
            SimplifiedChineseLanguagePack.SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Bear likes you! Bear hopes you like Bear too.", "熊喜欢你！希望你也喜欢熊");
            SimplifiedChineseLanguagePack.SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Outdoor painting!", "户外写生！");
            SimplifiedChineseLanguagePack.SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Bear is here to add a little color!", "熊来添一笔！");
            SimplifiedChineseLanguagePack.SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "The mighty Bear strikes!", "巨熊出击！");
            SimplifiedChineseLanguagePack.SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Bear's paintbrush has split.", "熊的画刷分叉了");
            SimplifiedChineseLanguagePack.SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Hey! That's rude!", "嘿！真没礼貌！");
            // Second appearance of "Ouch!" in the English position, now with a different Chinese
            // string from the first. The earlier note on that line traces how the two calls reach
            // Translate in order.
            SimplifiedChineseLanguagePack.SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Ouch!", "唔！");
            SimplifiedChineseLanguagePack.SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Let Bear see the new materials.", "让熊看看新素材");
            SimplifiedChineseLanguagePack.SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Bear trusts your taste.", "熊相信你的审美");
            SimplifiedChineseLanguagePack.SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Trust Bear's eye for art!", "相信熊的眼光！");
            SimplifiedChineseLanguagePack.SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "You don't seem to like this style?", "你好像不喜欢这个风格？");
            SimplifiedChineseLanguagePack.SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Alright, Bear will try a different technique next time.", "好吧，下次熊会换个画法");
            SimplifiedChineseLanguagePack.SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Bear will still like you.", "熊还是会喜欢你");
            SimplifiedChineseLanguagePack.SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Hey! Bear just started sketching!", "嘿，熊刚起草！");
            SimplifiedChineseLanguagePack.SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Alright, Bear will do this for you.", "好吧，熊成全你");
            SimplifiedChineseLanguagePack.SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Bear is going to wash the paintbrush.", "熊去洗个笔刷");
            SimplifiedChineseLanguagePack.SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Magic is art!", "魔法即艺术！");
            SimplifiedChineseLanguagePack.SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Bear will carefully study these runes.", "熊会好好观察符文的");
            SimplifiedChineseLanguagePack.SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Success and failure are like light and shadow.", "成功与失败就像光与影");
            SimplifiedChineseLanguagePack.SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "More paintbrushes and more colors.", "更多的画笔和颜色");
            SimplifiedChineseLanguagePack.SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "A victory for Dadaism!", "达达主义的胜利！");
            SimplifiedChineseLanguagePack.SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Bear feels... marvelous.", "熊感觉...很神奇");
            SimplifiedChineseLanguagePack.SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Goodbye, Bear's muse.", "再见，熊的缪斯");
            SimplifiedChineseLanguagePack.SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Bear would like to take a little nap.", "熊想睡一会了");
            SimplifiedChineseLanguagePack.SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Bear's art will stay with you.", "熊的艺术会继续陪着你");
            SimplifiedChineseLanguagePack.SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Hello! Would you like to be Bear's muse?", "你好！你想做熊的缪斯吗？");
            // The English uses three ASCII full stops and the Chinese a single ellipsis character,
            // and the next line does the same in mid-sentence. The two forms are different
            // characters, so a text search for one will not find the other.
            SimplifiedChineseLanguagePack.SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "...Bear thought Bear had lost you.", "…熊还以为熊弄丢你了");
            SimplifiedChineseLanguagePack.SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Bear's inspiration... has returned.", "熊的灵感…回来了");
            SimplifiedChineseLanguagePack.SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Bear's world is colorful again!", "熊的世界又是彩色了！");
            //樱绮猫对话随机事件
            SimplifiedChineseLanguagePack.SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "H-Hello!", "你...你好！");
            // First of two calls with exactly this pair of strings. The same "Meow..." pairing is
            // passed again a little further down, so Translate receives it twice.
            SimplifiedChineseLanguagePack.SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Meow...", "喵...");
            SimplifiedChineseLanguagePack.SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "I'm happy to see you! Hehe.", "很高兴看到你，嘻嘻");
            SimplifiedChineseLanguagePack.SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "I'll protect everyone!", "我会保护大家！");
            SimplifiedChineseLanguagePack.SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Please let me heal everyone.", "请让我为大家治疗吧");
            SimplifiedChineseLanguagePack.SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Please believe in me.", "请相信我");
            // Matches the call with "Meow!" at the end of this group in both the English and the
            // Chinese, so the pair is passed twice with nothing changed between the calls.
            SimplifiedChineseLanguagePack.SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Meow!", "喵！");
            SimplifiedChineseLanguagePack.SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "What's that for?!", "干嘛！");
            SimplifiedChineseLanguagePack.SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "I protected you...", "我保护了你...");
            SimplifiedChineseLanguagePack.SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Pick me, meow!", "选我喵！");
            SimplifiedChineseLanguagePack.SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Look at me! Look at me!", "看我看我！");
            SimplifiedChineseLanguagePack.SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Will it be me?", "会是我吗？");
            SimplifiedChineseLanguagePack.SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "I don't want to leave you...", "我不想离开你...");
            SimplifiedChineseLanguagePack.SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Do you dislike me?", "你讨厌我吗？");
            // Repeats the earlier "Meow..." call in this group word for word.
            SimplifiedChineseLanguagePack.SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Meow...", "喵...");
            SimplifiedChineseLanguagePack.SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Alright, meow...", "好吧喵...");
            SimplifiedChineseLanguagePack.SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "I don't blame you.", "我不怪你");
            SimplifiedChineseLanguagePack.SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Goodbye...", "再见...");
            // Second call with "Good luck!" in the English position. The Chinese here differs from
            // the earlier one among the first-person lines, and the two calls reach Translate in
            // source order.
            SimplifiedChineseLanguagePack.SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Good luck!", "加油！");
            SimplifiedChineseLanguagePack.SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "I hope I was helpful.", "希望我有帮到你");
            SimplifiedChineseLanguagePack.SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Wishing you the best of luck!", "祝你好运满满！");
            SimplifiedChineseLanguagePack.SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Thank you!", "感谢！");
            SimplifiedChineseLanguagePack.SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "I won't let you down.", "我不会辜负你的期待");
            SimplifiedChineseLanguagePack.SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Will I become even better?", "我会变得更好吗？");
            SimplifiedChineseLanguagePack.SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Hello, I'm Sakura Cat!", "你好，我叫樱绮猫！");
            SimplifiedChineseLanguagePack.SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "I've missed you so much!", "我很想你！");
            SimplifiedChineseLanguagePack.SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "We're meeting again!", "我们又见面了！");
            // Repeats the "Meow!" pair from earlier in this group, so the group ends with the same
            // call it made before.
            SimplifiedChineseLanguagePack.SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Meow!", "喵！");

            //矿老鼠对话随机事件
            SimplifiedChineseLanguagePack.SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Let's make this happen!", "让我们大干一场！");
            SimplifiedChineseLanguagePack.SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Just make sure we've got the money!", "先说好，钱得够！");
            SimplifiedChineseLanguagePack.SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "H-Hey, it's my turn already?!", "哎哎哎，这就到我了？");
            // Close in sense to the later "It's been a pleasure doing business with you!", but the
            // English strings differ, so both calls stay and each passes its own third argument.
            SimplifiedChineseLanguagePack.SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Pleasure doing business with you!", "合作愉快！");
            SimplifiedChineseLanguagePack.SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Nothing can stop us! Except money.", "一切都不会阻挡我们！除了钱。");
            SimplifiedChineseLanguagePack.SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Thanks for your support. I'll take it from here.", "谢谢支持，接下来交给我。");
            SimplifiedChineseLanguagePack.SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "I save my best work for the right moment!", "好钢都用在刀刃上！");
            SimplifiedChineseLanguagePack.SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "I'm not exactly an expert in this field...", "我可不是这方面的专家。");
            SimplifiedChineseLanguagePack.SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Should've spent less time slacking off...", "早知道少摸鱼了。");
            SimplifiedChineseLanguagePack.SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "I don't take advantage of repeat customers!", "杀熟这种事情我可不干！");
            SimplifiedChineseLanguagePack.SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "At least I can still make bone broth!", "至少我还能炖骨头汤！");
            SimplifiedChineseLanguagePack.SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Show your support! Buy more!", "多支持点生意！");
            SimplifiedChineseLanguagePack.SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "I demand a vacation!", "我要休假！");
            SimplifiedChineseLanguagePack.SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Don't come to me if you're short on cash!", "钱不够来找我可是不行的！");
            SimplifiedChineseLanguagePack.SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "I'm no coward!", "我可不是孬种！");
            SimplifiedChineseLanguagePack.SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "What a glorious exit!", "华丽退场！");
            SimplifiedChineseLanguagePack.SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Back to the land of the dead!", "亡灵返乡！");
            SimplifiedChineseLanguagePack.SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Just don't dock my bounty!", "别扣我赏金就行！");
            SimplifiedChineseLanguagePack.SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "I'm amazing!", "我真强！");
            SimplifiedChineseLanguagePack.SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "This is definitely not my fault!", "这绝对不是我的问题！");
            SimplifiedChineseLanguagePack.SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "You get what you pay for!", "一分钱一分货！");
            // The Chinese holds curly quotation marks, which are not the ASCII double quote that
            // ends a C# string. They need no escaping and do not close the literal early, whereas
            // straight double quotes in their place would need backslash escapes.
            SimplifiedChineseLanguagePack.SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "I'm a mighty warrior who can be anywhere!", "我可是“无所不至”的强大！");
            SimplifiedChineseLanguagePack.SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "This is worth more than money!", "这比钱来的实在！");
            // The English uses three ASCII full stops, and the Chinese uses two ellipsis
            // characters together. Each literal's characters are passed as written.
            SimplifiedChineseLanguagePack.SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "One plus one... definitely isn't two! Just like our partnership!", "一加一……反正不是二！就像我们的合作！");
            SimplifiedChineseLanguagePack.SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "I'll ask the old Bone King to make me look more handsome!", "我去让骨王他老人家给我弄帅一点！");
            // The ampersand in the English is ordinary text in a C# string and needs no escape.
            // Nothing in this method gives it any special meaning.
            SimplifiedChineseLanguagePack.SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Time for some well-earned R&R!", "给自己一次战备休整！");
            SimplifiedChineseLanguagePack.SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "It's been a pleasure doing business with you!", "合作很愉快！");
            SimplifiedChineseLanguagePack.SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "I'm the finest mercenary around!", "我可是最棒的佣兵！");
            SimplifiedChineseLanguagePack.SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Fancy meeting you here! Need a hand?", "真巧啊，还要帮忙吗？");
            SimplifiedChineseLanguagePack.SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "With enough money, victory is guaranteed!", "只要钱充足就是稳赢的！");
            SimplifiedChineseLanguagePack.SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Don't leave just yet! How about hiring me?", "别急着走啊，不考虑考虑我？");

            //力士鱼
            SimplifiedChineseLanguagePack.SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "The jungle law and a streak of treachery fuel their cold-bloodedness.", "弱肉强食加上一点点阴险构成了他们冷血的所有成分");

            SimplifiedChineseLanguagePack.SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Its foul stench strikes fear into all creatures.", "它的恶臭让生物们望而生畏");

            //卡牌对话素材
            SimplifiedChineseLanguagePack.SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Hey, hey! Look at me!", "嘿，嘿，看我！");
            SimplifiedChineseLanguagePack.SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Wait, oh!", "等等，哦！");
            SimplifiedChineseLanguagePack.SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Things aren't looking too good right now.", "现在局势可不太好。");
            SimplifiedChineseLanguagePack.SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "You want me to get myself killed?!", "你想让我送死吗！");
            SimplifiedChineseLanguagePack.SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Me? Really?", "是我？");
            SimplifiedChineseLanguagePack.SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Don't let me down!", "别让我失望！");
            SimplifiedChineseLanguagePack.SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "I knew it!", "我就知道！");
            SimplifiedChineseLanguagePack.SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Pay me back!", "快赔钱！");
            // Close to the earlier line "What's that for?!", but the English wording differs. It
            // is therefore a separate third argument with its own Chinese text.
            SimplifiedChineseLanguagePack.SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "What was that for?!", "干嘛？！");
            SimplifiedChineseLanguagePack.SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Wait, is it me?", "等等，是我吗？");
            SimplifiedChineseLanguagePack.SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "It's going to be me, right?!", "会是我吧！");
            SimplifiedChineseLanguagePack.SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Could it not be me?", "不会是我吗？");
            SimplifiedChineseLanguagePack.SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Wait, don't pick me!", "等等，别选我！");
            SimplifiedChineseLanguagePack.SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Get your filthy hands off me!", "挪开你的脏手！");
            SimplifiedChineseLanguagePack.SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "I don't want this!", "我不想要这个！");
            SimplifiedChineseLanguagePack.SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "You're using me for THIS?!", "你就拿我干这个？");
            // This line and the next differ in case and punctuation in the English, and their
            // Chinese texts differ only in the final mark. They are passed as two separate pairs,
            // and nothing here folds case or strips punctuation.
            SimplifiedChineseLanguagePack.SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Huh?", "阿哈？");
            SimplifiedChineseLanguagePack.SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "HAH!", "阿哈！");
            SimplifiedChineseLanguagePack.SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Do I get paid if I pass?", "通过了有钱拿吗？");
            SimplifiedChineseLanguagePack.SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "You picked me just like that?", "这就拿到我了？");
            SimplifiedChineseLanguagePack.SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Wait, what's going on?", "等等，这是干嘛？");
            SimplifiedChineseLanguagePack.SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Yes, yes.", "是的，是的。");
            SimplifiedChineseLanguagePack.SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "A fair deal, pal.", "平等的交易，伙计。");
            SimplifiedChineseLanguagePack.SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Don't treat me like a trash can!", "别把我当垃圾桶！");
            // Three short sentences, two of them questions, are held in one English literal, and
            // the Chinese keeps the same question marks. The call treats the whole thing as one
            // string.
            SimplifiedChineseLanguagePack.SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Wait? Where am I? Well, at least this isn't another inn.", "等等？这是哪？算了，不是又一个旅馆就行。");
            SimplifiedChineseLanguagePack.SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "You again?", "又是你？");
            // Shares its ending with the earlier "Wait, don't pick me!" but begins differently. It
            // is therefore passed as its own English string.
            SimplifiedChineseLanguagePack.SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Oh, don't pick me!", "哦，别选我！");
            // Last call in Init; after it the method simply returns. A new line placed below this
            // one, still inside the method's braces, is passed in the same way as every other.
            SimplifiedChineseLanguagePack.SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "I don't want to go adventuring with you!", "我可不想陪你冒险！");
            }
        

    }
}
