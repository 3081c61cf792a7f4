/*
 * The four blessing kinds, numbered zero through three.
 */
namespace GALROVIA.Blessing
{
    public enum BlessingType
    {
        Wind = 0,
        Fire = 1,
        Water = 2,
        Earth = 3
    }
}
