namespace GALROVIA.Evolution
{
    /// <summary>
    /// 进化附加数据
    /// </summary>
    public class EvolutionData
    {
        /// <summary>
        /// 进化目标卡牌原名
        /// </summary>
        public string target;

        /// <summary>
        /// 进化回合数
        /// </summary>
        public int turns;

        /// <summary>
        /// 进化后触发的专属对话
        /// </summary>
        public string dialogue;
    }
}
