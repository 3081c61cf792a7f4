/*
 * Maps each blessing type to one effect object and passes Apply calls to it. A type with no
 * registered effect makes Apply do nothing.
 */
using System.Collections.Generic;
using DiskCardGame;

namespace GALROVIA.Blessing
{
    public static class BlessingEffectManager
    {
        private static readonly Dictionary<BlessingType, IBlessingEffect> Effects =
            new Dictionary<BlessingType, IBlessingEffect>();

        public static void Register(BlessingType type, IBlessingEffect effect)
        {
            // Indexer assignment, not Add, so registering a type again replaces its effect instead
            // of throwing.
            Effects[type] = effect;
        }

        public static IBlessingEffect GetEffect(BlessingType type)
        {
            if (Effects.TryGetValue(type, out IBlessingEffect e)) return e;
            return null;
        }

        public static void Apply(PlayableCard card, BlessingType type)
        {
            IBlessingEffect e = GetEffect(type);
            if (e == null) return;
            e.Apply(card);
        }
    }
}
