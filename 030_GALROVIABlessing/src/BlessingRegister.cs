/*
 * Binds Wind to its effect; Fire, Water and Earth get no effect here.
 */
namespace GALROVIA.Blessing
{
    public static class BlessingRegister
    {
        public static void Register()
        {
            BlessingEffectManager.Register(
                BlessingType.Wind,
                new WindBlessingEffect()
            );
        }
    }
}
