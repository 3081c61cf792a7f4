/*
 * Adds a card to or removes it from the shared Wind set, then refreshes its on-board effects, so
 * the refresh runs after the set has changed.
 */
using DiskCardGame;

namespace GALROVIA.Blessing
{
    public class WindBlessingEffect : IBlessingEffect
    {
        public void Apply(PlayableCard card)
        {
            if (card == null) return;

            WindBlessingRuntime.Add(card);
            card.UpdateFaceUpOnBoardEffects();
        }

        public void Remove(PlayableCard card)
        {
            if (card == null) return;

            WindBlessingRuntime.Remove(card);
            card.UpdateFaceUpOnBoardEffects();
        }
    }
}
