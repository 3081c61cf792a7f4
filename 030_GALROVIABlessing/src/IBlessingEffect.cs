/*
 * A blessing's effect: Apply grants it to a card, Remove revokes it.
 */
using DiskCardGame;

namespace GALROVIA.Blessing
{
    public interface IBlessingEffect
    {
        void Apply(PlayableCard card);
        void Remove(PlayableCard card);
    }
}
