/*
 * Registers pairs of English rule text and Simplified Chinese rule text with the language pack,
 * one Translate call per pair. The pairs cover creature abilities, stacking counters, board
 * spaces, flavor text and a few item or card effects. All calls sit in Init, which runs them top
 * to bottom and returns nothing. The class keeps no fields, so whatever Init produces is held by
 * the language pack and not by this code.
 */
using SimplifiedChineseLanguagePack;

namespace EvleTia
{
    /// <summary>
    /// Static and field-free, so nothing here can be instantiated and Init carries no state from
    /// one call to the next.
    /// </summary>
    public static class RulebookTranslations
    {
        /// <summary>
        /// Makes one Translate call per rule text. Every call uses "GALROVIA" as the first argument
        /// and null as the second. Calling Init again repeats every call, and the language pack
        /// decides how repeated pairs are handled.
        /// </summary>
        public static void Init()
        {
            // Each call has the same four-argument shape: the shared first argument, null, the
            // English text, then the Chinese text. The [creature] token is copied literally into
            // the Chinese text wherever the English text has it, so the token itself is never
            // translated.
            SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "When [creature] kills another creature, a card is created.", "当[creature]消灭另一个造物时，持有者会获得一张卡牌。");
            SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "When [creature] dies, it deals 1 damage to a random enemy, increasing each time it takes damage.", "当[creature]死亡时，对随机一个敌方造物造成1点伤害。每当它受到伤害时，将会增加");
            SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "When [creature] takes damage, it intercepts the attack and reduces that damage by 1.", "[creature]会拦截敌方造物的攻击，并使受到的伤害降低1点。");
            SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "This creature's attack is determined by the number of different tribes present on the board.", "该造物的攻击力由场上存在的不同种族数量决定。");
            SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "The lower this creature's health, the higher its attack.", "该造物的生命越低，它的攻击就越高。");
            SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "When a specific card is played on [creature], they fuse with each other.", "当你对[creature]打出特定卡牌时，它们会融合");
            SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "When an enemy creature attacks the player, [creature] causes it to lose Power.", "当一个敌方造物攻击持牌人时，[creature]会令其失去力量");
            SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "At the start of the turn, [creature] grants Wind Blessing to itself and adjacent creatures.", "当回合开始时，[creature]会给予相邻和自身风祝福效果.");
            SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "For each flying ally, [creature] attacks an additional time.", "友方每有一个空中造物，[creature]便额外攻击一次");
            SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "When another sigil on [creature] triggers, it triggers an additional time.", "当[creature]的其他印记触发时，它们会额外触发一次");
            SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "When there is a creature opposite [creature], [creature] gains Power equal to the number of sigils on that creature.", "当[creature]对面有其他造物时，[creature]会根据目标的印记数量而增加力量");
            SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "When [creature] kills another creature, a random opposing creature gains 5 Gluttony.", "当[creature]击杀一个造物时，一个随机敌方获得5点暴食");
            SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "When [creature] kills a creature, it gains 2 Gluttony.", "当[creature]击杀时，获得2点暴食");
            SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "At the start of the end, [creature] gives the opposing creature 3 Blaze.", "回合结束时，[creature]会给予对面造物3点烈火");
            SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "At the start of the turn, [creature] gives 1 Blaze to all opposing creatures.", "回合开始时，[creature]会给予所有敌方1点烈火");
            SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "When [creature] attacks, it gives Poison equal to 4 minus its Power to the target.", "当[creature]攻击时，会给予目标4减去自身攻击的剧毒");
            SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "When [creature] dies, it gives 4 Poison to a random enemy.", "当[creature]死亡时，给予一个随机敌人4点剧毒");
            // The three counter texts that start here speak of "the bearer" and carry no
            // [creature] token. Each one states a per-stack threshold for Blaze, Poison or
            // Gluttony in turn.
            SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Every 2 Blaze, the bearer takes 1 damage.", "每有2点烈火，则受到1点伤害");
            SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Every 4 Poison, the bearer dies.", "每有4点剧毒，则自身毒发身亡");
            SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Every 3 Gluttony, the bearer gains 1 Power and 1 Health.After triggering 3 times in a battle, the bearer dies.", "每有3点暴食，则获得1生命与1攻击，每累计触发3次，则死亡");
            SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "After [creature] moves, it attacks.", "当[creature]移动时，它会攻击一次");
            SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "At the start of each turn, [creature] regains lost sigils.", "当回合开始时，[creature]将会恢复印记");
            SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "When [creature] attacks, its target is random.", "[creature]的攻击目标是随机的");
            SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "When [creature] is played, its owner takes 1 damage.", "当[creature]上场时，对持有者造成1点伤害");
            SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "When [creature] kills, it gains 1 attack.", "当[creature]击杀时，它会获得1次攻击次数");
            SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "When [creature] would take lethal damage, it survives with 1 health and loses attack equal to the excess damage. If its attack is 0, it dies.", "当[creature]受到致命伤害时，会保留1生命并且以攻击来抵挡伤害");
            SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "When [creature] takes damage, a 1/1 copy of it is created in the owner's hand for 2 Bone.", "当[creature]受伤时，在你的手中创造一张该卡的副本，副本拥有1/1的属性与2骨头的消耗");
            SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "When [creature] is killed, the creature that killed it permanently loses 2 attack.", "当[creature]被击杀时，击杀者将会失去2点力量");
            SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "When [creature] is attacked by an Insect, it takes no damage and kills the attacker. It gains 1 Power and 1 Health.", "当[creature]被虫族攻击时，它不会受到伤害反而吞噬敌方并且获得1点力量与生命");
            SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "When [creature] kills a creature, gain a random item.", "当[creature]击杀时，获得一个随机道具");
            SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "When a creature is sacrificed to summon [creature], gain 3 Bones from it.", "当一个造物被献祭以召唤[creature]，获得3根骨头");
            SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "When another creature dies, if [creature] is on the board, gain 1 Bone.", "当其他造物死亡时，如果[creature]在场，则获得1根骨头");
            SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "When [creature] attacks, it targets opposing creatures first and gains 1 additional attack after a kill.", "当[creature]攻击时，优先锁定敌方造物，并且击杀后获得1次额外攻击次数");
            SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "When an ally dies, [creature] summons a card in its place.", "当友方阵亡时，[creature]在其位置召唤一张卡牌");
            SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "When [creature] takes damage, if bones are available, it consumes them to prevent that damage.", "当[creature]受到攻击时，如果数量允许，则消耗骨头来抵挡攻击");
            SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "When [creature] is on the board, it cannot be hit, and it cannot hit enemies.", "当[creature]在场时，它不会受到敌方造物的攻击，同样它也无法对敌方造物造成伤害");
            SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Creatures that enter this space gain the Submerge sigil for this battle.", "进入过此格的造物将拥有水袭");
            SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "When an ally takes damage, if that damage is less than 2, [creature] gives it 1 Health.", "当友方受伤时，若伤害低于2，则[creature]给予其1点生命");
            SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "When [creature] would take 1 damage, prevent it and deal 1 damage to the attacker.", "当[creature]受伤时，如果伤害量为1，则免疫并反弹");
            SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "When [creature] deals damage, give the struck creature 1 Blood. When it dies, create a Flesh in your hand.", "当[creature]造成伤害时，施加1点血腥，且它在死亡时在你的手中创造一张血肉");
            // A flavor line with no rule content and no token, registered the same way as the rule
            // texts.
            SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Crimson everywhere, flesh growing wild.", "猩红遍地，血肉横生");
            SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "When [creature] sacrifices another creature, it gains 1 Power and 1 Health for each tribe that sacrificed creature has.", "当[creature]献祭时，被献祭者每个种族为它提供1点生命与力量");
            SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "When a bone appears, [creature] devours one. For every 3 bones devoured, [creature] gains 1 Power and 1 Health.", "当出现骨头时，[creature]会吞掉1根，每吞掉3根，[creature]则获得1点力量与生命");
            SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "When [creature] kills another creature, randomly gain 1 Power or 2 Health.", "当[creature]击杀时，获得1点力量或者2点生命");
            SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "At the end of the turn, [creature] kills all creatures with less than 2 Health. For each creature killed this way, [creature] gains 1 Power.", "当回合结束时，[creature]会击杀所有生命值不足2的敌方，每次击杀[creature]将获得1点力量");
            SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "When a creature is played, [creature] balances its stats, giving allies the highest value and enemies the lowest value.", "[creature]会让友方造物的攻击取其数值中的最大值，敌方则取最小值");
            SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "When [creature] attacks, make an additional Flying Strike.", "当[creature]攻击时，将额外攻击一次，并视为空袭效果");
            SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "When [creature] kills another creature, it and adjacent friendly creatures gain 1 Health.", "当[creature]击杀时，其相邻友方和自身获得1点生命");
            SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "When an ally deals damage, [creature] gains 1 Power until the end of the turn.", "当友方造成伤害时，[creature]获得1点力量，持续至回合结束");
            SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Add 1 Squirrel to your hand.", "获得1张松鼠");
            SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Gain 4 Bones.", "获得4根骨头");
            SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Once per battle, when a friendly card dies, create a Grave in its place.", "友方造物阵亡时，在其位置创建一张墓碑");
            SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "[creature] grows stronger with each sacrifice.", "[creature]可以从献祭中变得更加强大");
            // This pair introduces Slow as a counter applied on damage. The following pair gives
            // its threshold text and, like the other threshold texts, has no token.
            SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "When [creature] deals damage, the struck creature gains 2 Slow.", "当[creature]造成造成伤害时，施加2层缓慢");
            SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Every 3 Slow, the bearer loses its attack this turn.", "每有3点缓慢，此造物将在攻击时抵消一次");
            SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "At the start of the turn, if [creature] took no damage during the last enemy turn, it restores 2 Health.", "回合开始时，若[creature]在上一个敌方回合没有受伤，则恢复2点生命");
            SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "When the Puppeteer's stats change, [creature] changes as well.", "当操偶师发生属性修改时，[creature]也会一同获得");
            SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "When [creature] is played, place a Puppet on its left.", "当[creature]上场时，在其左侧放置一张人偶，若被阻挡，则会先使其回到手中");
            SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "This creature's attack is determined by the number of puppets bound to it.", "该值取决于场上与其绑定的人偶数量");
            SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "When [creature] is played, place a Puppet opposite it.", "当[creature]上场时，在其对位放置一张人偶");
            SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "When [creature] kills, it returns to your hand and leaves a card in its place.", "当[creature]击杀时，回到手中并留下一张卡牌");
            SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "When [creature] dies, a chosen card from your hand is placed in its position.", "当[creature]阵亡时，你手中的一张卡来到其位置");
            SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "When [creature] is on the board, adjacent allies lose 1 Power.", "与[creature]相邻的造物将降低1点力量");
            SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "When an ally takes damage, [creature] gives an ally 1 Power.", "当友方受到伤害时，[creature]使一个友方获得1点力量");
            SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "When [creature] has this sigil, it does not attack its Puppeteer.", "[creature]不会攻击其主人");
            SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "When [creature] is played, it transforms an allied creature into a Puppet.", "当[creature]上场时，令一个友方变为人偶");
            SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "For every two sacrifices made, [creature] adds a Puppet to your hand.", "每执行两次献祭，[creature]会为你添加一张人偶");
            SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "When another creature is played, [creature] turns it into a Puppet.", "当其他卡上场时，[creature]将其变为人偶");
            SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "When an ally is about to die, [creature] dies in its place.", "当其他卡即将死亡，[creature]将代替其死亡");
            // This pair and the next concern Speed. The first is a threshold text with no token,
            // and the second grants Speed on play and at the end of each turn.
            SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "For every 3 Speed, attacks once.", "每有3点极速，就攻击一次");
            SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "When [creature] is played, it gains 2 Speed. Then, at the end of each turn, it gains 2 Speed.", "当[creature]上场时，获得2点极速，过后每回合结束时获得2点极速");
            SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "When [creature] is about to be attacked, it counterattacks once and moves.", "当[creature]即将受到攻击时，反击一次并移动");
            SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "[creature] excess damage is dealt directly to the player.", "[creature]的溢出伤害将直接作用于牌手");
            SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "[creature] the damage it ultimately takes is 5 minus its stat.", "[creature]受到的最终伤害将为5减去其数值");
            SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "When [creature] attacks, spend 1 Bone. For every 2 Bones spent, attack an additional time.", "当[creature]攻击时，消耗1根骨头，每消耗2根，获得一次攻击次数");
            SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "When [creature] attacks, it deals 1 damage to all enemy creatures.", "当[creature]攻击时，对所有敌方造成1点伤害");
            SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "When [creature] deals damage, it heals 1 damage.", "当[creature]造成伤害时，恢复1点生命");
            SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "When [creature] kills another creature, it moves.", "当[creature]击杀时，移动一次");
            SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "When [creature] is about to be attacked, the attacker's target is randomized.", "当[creature]被攻击时，使攻击者的目标随机化，敌我不分");
            // The English text has the token once, but the Chinese text has it twice and repeats
            // it where the English says "it". So matching the token count is not a rule these
            // pairs keep; only its presence is kept.
            SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "At the start of the turn, [creature] deals 1 damage to the card opposite it, repeated for each time it has attacked.", "当回合开始时，[creature]对对位卡造成1点伤害，重复次数为[creature]对其的攻击次数");
            SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "When [creature] kills a creature, it gains that creature's Power, Health, and sigils.", "当[creature]击杀时，获得被击杀造物的力量，生命与印记");
            SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "When [creature] dies, place a Split card on its left and right. The Split card's stats are half of this card's.", "当[creature]阵亡时，在左侧与右侧各放置一张分裂卡，分裂卡的数值为该卡的一半");
            SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "When [creature] is drawn, draw an additional card.", "当[creature]被抽到时，从主牌堆再抽一张牌");
            SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "When [creature] deals damage, the target gains 1 Power.", "当[creature]造成伤害时，受击者获得1点力量");
            SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "At the start of the turn, [creature] deals 1 damage to a random enemy. If it does not kill, the next trigger repeats one additional time.", "当回合开始时，[creature]对一个随机敌方造成1点伤害，如若未击杀，则下一次触发次数+1");
            // This pair and the next are the remaining board-space texts. They describe effects on
            // any creature standing on the space and carry no token.
            SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Creatures on this space attack random targets.", "该格上的造物的攻击目标是随机的");
            SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Creatures on this space lose 1 attack.", "该格上的造物将损失1点攻击");
            SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "When a creature emerges, if it is an ally, [creature] gives it 1 Power; if it is an enemy, [creature] reduces it by 1.", "当造物浮出水面时，如果是友方，[creature]给予其1点力量，如果是敌方，[creature]减少其1点力量");
            SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "This creature's attack is equal to the attack of the creature that attacked most recently while it was on the board.", "该造物的攻击等于它在场上时最近执行过攻击行为的造物的力量");
            SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "At the end of the turn, [creature] takes 1 additional damage. At the end of the next turn, remove this effect and gain Armored. This repeats.", "当回合结束时，[creature]受到的伤害增加1，再下一个回合结束时，解除此状态并获得身披坚甲，循环往复");
            SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "When you click [creature], consume 1 bone and gain 1 Health.", "当点击[creature]时，消耗1根骨头并获得1生命");
            SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "When [creature] kills another creature, it gains Power and Health equal to the number of sigils that creature had.", "当[creature]击杀时，被击杀者每有一个印记便获得一点力量与生命");
            SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "This creature's Power is equal to the number of sigils on all creatures on the board.", "该造物的力量等于场上所有造物印记数量的总和");
            SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "At the end of the owner's turn, [creature] gains 1 Health. If [creature] killed a creature this turn, it gains 1 Power and 2 Health instead.", "回合结束时，[creature]获得1点生命，如果[creature]在本回合击杀过造物，则改为获得1点力量与2点生命");
            SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "When a friendly creature moves, [creature] gains 1 Power until the end of its next turn.", "当一个友方移动时，[creature]获得1点力量，持续至下个回合结束");
            SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "At the end of the owner's turn, [creature] moves repeatedly in one direction until it can move no further.", "回合结束时，[creature]会移动至可以移动到的最远处");
            SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "When [creature] attacks, it attacks once more for each layer of Armor.", "当[creature]攻击时，每有一层身披坚甲则额外攻击一次");
            SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Whenever [creature] loses 1 stack of DeathShield, it gains 2 Power.", "当[creature]损失身披坚甲时，每损失1层则获得2点力量");
            SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "While [creature] is on the field, the player cannot draw a card at the start of each turn.", "当[creature]在场时，玩家将无法在回合开始时抽牌");
            SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "When you click [creature], toggle its Airborne ability.", "当点击[creature]时，切换其飞行状态");
            SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "When [creature] kills another creature, create a copy of itself with Brittle. The copy has a lower cost.", "当[creature]击杀时，在你手中创建一张副本，副本拥有脆骨印记，且召唤成本变得更少");
            SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "At the start of your turn, add a copy of this [creature] to your hand. The copy has reduced stats and costs.", "当回合开始时，将[creature]的副本添加到你的手中，且召唤成本与属性更少");
            SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Whenever a item is used, [creature] gains 1 Power and 1 Health.", "当使用道具时，[creature]获得1点力量与1点生命");
            SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "When [creature] is sacrificed, it does not perish and you gain 2 Bones.", "当[creature]被献祭时，不会死亡且给予你2根骨头");
            SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "When [creature] takes damage, it perishes.", "当[creature]受伤时，会立即死亡");
            SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "If [creature] has not killed another creature during its turn, it perishes at the end of that turn.", "如果[creature]未在其回合中击杀，则会在该回合结束时阵亡");
            SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "At the end of the turn, [creature] moves once, kills any card it encounters, and draws a card.", "当回合结束时，[creature]移动一次，并杀死遇到的卡牌，然后从主牌堆再抽一张");
            SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "When [creature] kills another creature, draw a card from your deck.", "当[creature]击杀时，从你的主牌堆抽一张牌");
            SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "When an ally dies, [creature] returns to your hand.", "当友方阵亡时，[creature]将回到你的手中");
            SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "When [creature] perishes, it deals 3 damage to adjacent friendly creatures.", "当[creature]阵亡时，对相邻友方造成3点伤害");
            // A single text describing movement to the opposing side when the balance tips toward
            // the owner; it keeps the token as usual.
            SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "When the balance tips toward its owner, [creature] tries to move to the enemy's side.", "当天平朝持有者倾斜时，[creature]会尝试去往对面的场地");
            SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "When [creature] would die from fatal damage, it does not die. However, if this sigil was not triggered during the last enemy turn, [creature] dies at the end of its owner's turn.", "[creature]不会因致命伤害而亡，但若上一个敌方回合未曾触发过此印记，则[creature]会在持有者回合结束时消亡");
            SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "At the start of its turn, [creature] takes 1 damage.", "回合开始时，[creature]受到1点伤害");
            SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "When [creature] takes damage, create a card in hand.", "当[creature]受伤时，在你的手中创建一张卡牌");
            SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "When [creature] takes damage, it deals 1 damage to a random opposing creature twice.", "当[creature]受伤时，对一个随机敌方造成1点伤害，总共两次");
            SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "When [creature] has no opposing creature, it will not attack. When another creature enters its opposing space, it attacks that creature twice.", "[creature]只会在对位有造物的情况下攻击，当有敌方造物来到其对位时，对对面位置攻击两次");
            SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "When [creature] deals damage to the same opposing creature twice, that creature's next attack is negated.", "[creature]每对一个敌方造成过2次伤害，则使其下一次攻击无效");
            SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "When [creature] is played, deal 1 damage to all opposing creatures.", "当[creature]上场时，对所有敌方造成1点伤害");
            SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "When [creature] dies, destroy a random opposing creature.", "当[creature]阵亡时，击杀一个随机敌方");
            SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "When [creature] attacks, if the target is empty, it attacks one additional time; otherwise, the attack is prevented.", "当[creature]攻击时，若攻击目标为空，则额外攻击一次，否则阻止攻击");
            SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "When [creature] attacks, it also attacks the center opposing space.", "当[creature]攻击时，将额外攻击一次中心位置");
            SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "When [creature] attacks an empty space, the first opposing creature able to block moves to that space.", "当[creature]攻击一个空位时，一个敌方会去往其位置抵挡");
            SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "When [creature] would attack, it prevents the attack. When it perishes, it attacks once for each attack it prevented.", "[creature]正常不会攻击，阵亡时攻击每被阻止一次便攻击一次");
            SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "Add 1 random Terrain card to your hand.", "将1张随机地形卡加入你的手中");
            SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "At the end of the turn, [creature] restores 1 Health to adjacent allies, and adjacent allies take 1 less damage.", "回合结束时，[creature]为相邻友方恢复1点生命，且它们受到的伤害降低1点");
            // The Ant text's English mentions a fallback to the owner's hand when no space is
            // free, and the Chinese text keeps that fallback.
            SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "At the end of the turn, [creature] places an Ant in a random empty space on its side. If there is no empty space, add the Ant to its owner's hand instead.", "回合结束时，[creature]在同侧空位放置一张工蚁，若没有空位，则加入持牌人手中");
            SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "When a friendly unit kills an enemy, [creature] kills that friendly unit, gains 2 Power, then enters play.", "友方击杀敌方时，[creature]击杀该友方且获得2点力量并上场");
            // Both texts name the creature twice. They describe an effect that starts at the first
            // slot and shifts one slot further each time the creature is damaged.
            SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "[creature] gives the enemy creature in the first slot -1 Attack. Whenever [creature] is damaged, this effect spreads to the next slot.", "[creature]使对方第一个格子的造物-1力量，[creature]每次受伤，该效果就延后一格");
            // This is the last registration; Init returns after it. Any new pair added later takes
            // the same four-argument form inside Init.
            SimplifiedChineseLanguagePackPlugin.Translate("GALROVIA", null, "When you click this [creature], pay 4 Teeth to gain Death Shield.", "当你点击[creature]时，消耗4金牙齿并获得身披坚甲");
        }
    }
}
