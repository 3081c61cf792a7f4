/*
 * Shared flag that tells the ShowSpendBones prefix to skip the spend display.
 */
namespace GALROVIA.BoneStrike
{
    public static class BoneStrikeState
    {
        public static bool SilentSpend;
    }
}
