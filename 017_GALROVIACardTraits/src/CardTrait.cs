/*
 * Holds the string IDs of the custom card traits, which the patches pass to
 * CardTraitHelper.HasTrait to decide whether a card gets special handling; every ID carries the
 * GALROVIA_ prefix.
 */
namespace GALROVIA.CardTraits
{
    /// <summary>
    /// 自定义卡牌特性的 ID。
    /// </summary>
    public static class CardTrait
    {
        public const string Featherless = "GALROVIA_Featherless";

        public const string Jackal = "GALROVIA_Jackal";

        /// <summary>
        /// 弱小的雏龙：进化完成后增加 +1/+1。
        /// </summary>
        public const string WeakHatchling = "GALROVIA_WeakHatchling";

        public const string Infinite = "GALROVIA_Infinite";

        public const string CarnivalMaster = "GALROVIA_CarnivalMaster";

        /// <summary>
        /// 傀儡主：傀儡主死亡时，它身上绑定的所有傀儡一同死亡。
        /// </summary>
        public const string PuppetMaster = "GALROVIA_PuppetMaster";
    }
}
