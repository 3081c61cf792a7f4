/*
 * Keeps evolution rules in static dictionaries keyed by the base card's name: the target name, the
 * turn count and an optional dialogue. AddEvolution writes the rules and the lookups read them,
 * with GetEvolutionTurns falling back to 1 when no count is stored. A separate set holds the card
 * names whose dialogue has already been shown. ShouldTriggerEvolutionDialogue marks a name and
 * saves at once, and GetTriggeredDialogues and LoadTriggeredDialogues move that set to and from a
 * plain list for saving.
 */
using System.Collections.Generic;
using GALROVIA.Dialogue;

namespace GALROVIA.Evolution
{
    /// <summary>
    /// GALROVIA 外部与卡牌进化定义相关的接口
    /// 维护两个字典：Evolutions (卡牌名 -> 目标名) 和 Turns (卡牌名 -> 回合数)
    /// </summary>
    public static class EvolutionAPI
    {
        /// <summary>
        /// 卡牌原名 -> 目标卡牌名
        /// </summary>
        public static Dictionary<string, string> Evolutions = new Dictionary<string, string>();

        /// <summary>
        /// 卡牌原名 -> 达成升级的回合数
        /// </summary>
        public static Dictionary<string, int> Turns = new Dictionary<string, int>();

        /// <summary>
        /// 卡牌原名 -> 进化时触发的专属对话
        /// </summary>
        public static Dictionary<string, string> EvolutionDialogues = new Dictionary<string, string>();

        /// <summary>
        /// 已经触发过进化对话的卡牌名单（防止进化无限循环刷屏）
        /// </summary>
        public static HashSet<string> TriggeredEvolutionDialogues = new HashSet<string>();

        /// <summary>
        /// 添加一条进化规则
        /// </summary>
        /// <param name="from">进化前的卡牌原名</param>
        /// <param name="to">进化后的卡牌原名</param>
        /// <param name="turns">所需回合数</param>
        /// <param name="dialogue">（可选）进化完成后触发的对话文本</param>
        public static void AddEvolution(string from, string to, int turns, string dialogue = null)
        {
            // A null or empty name on either side leaves all three dictionaries untouched.
            if (string.IsNullOrEmpty(from) || string.IsNullOrEmpty(to)) return;
            // Indexer assignment overwrites any earlier rule for the same base, so registering
            // again replaces the rule rather than throwing.
            Evolutions[from] = to;
            Turns[from] = turns;
            if (!string.IsNullOrEmpty(dialogue))
            {
                EvolutionDialogues[from] = dialogue;
            }
            else
            {
                // Removing the old entry means a re-registration without text leaves no stale
                // dialogue behind.
                EvolutionDialogues.Remove(from);
            }
        }

        /// <summary>
        /// 根据卡牌名获取进化目标
        /// </summary>
        public static bool TryGetEvolution(string cardName, out string evolutionName)
        {
            return Evolutions.TryGetValue(cardName, out evolutionName);
        }

        /// <summary>
        /// 根据卡牌名获取进化所需回合数
        /// </summary>
        public static int GetEvolutionTurns(string cardName)
        {
            if (Turns.TryGetValue(cardName, out int t)) return t;
            // A base with no stored count reports 1 turn; the patches also raise stored values
            // below 1 up to 1.
            return 1;
        }

        /// <summary>
        /// 获取卡牌进化时的专属对话
        /// </summary>
        public static string GetEvolutionDialogue(string cardName)
        {
            if (EvolutionDialogues.TryGetValue(cardName, out string dialogue))
            {
                return dialogue;
            }
            return null;
        }

        /// <summary>
        /// 检测该进化目标是否是第一次达成（用于确保自定义进化对话只弹出一次）
        /// </summary>
        public static bool ShouldTriggerEvolutionDialogue(string cardName)
        {
            if (TriggeredEvolutionDialogues.Contains(cardName))
            {
                return false;
            }
            // The name is marked by this first query itself, so a second call with the same name
            // returns false.
            TriggeredEvolutionDialogues.Add(cardName);
            // 触发后立刻保存，防止意外重启造成弹出两次
            Dialogue.GALROVIA_SaveManager.Save();
            return true;
        }

        /// <summary>
        /// 获取已触发单卡进化对话的记录
        /// </summary>
        public static List<string> GetTriggeredDialogues()
        {
            // Returns a copy, so later changes to the list do not reach the set.
            return new List<string>(TriggeredEvolutionDialogues);
        }

        /// <summary>
        /// 加载已触发对话的记录
        /// </summary>
        public static void LoadTriggeredDialogues(List<string> data)
        {
            // The set is emptied before loading, so a null list leaves no names marked, and empty
            // entries are skipped.
            TriggeredEvolutionDialogues.Clear();
            if (data == null) return;
            foreach (var name in data)
            {
                if (!string.IsNullOrEmpty(name))
                {
                    TriggeredEvolutionDialogues.Add(name);
                }
            }
        }

        /// <summary>
        /// 清空已触发的单卡进化对话记录（用于新游戏重置）
        /// </summary>
        public static void ClearTriggeredDialogues()
        {
            TriggeredEvolutionDialogues.Clear();
        }
    }
}
