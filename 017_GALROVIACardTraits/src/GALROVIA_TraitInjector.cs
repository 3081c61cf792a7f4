using DiskCardGame;

namespace GALROVIA.CardTraits
{
    /// <summary>
    /// Called by 009's shield transform after a card takes a new Info. Traits here are read from
    /// the card's extended properties and mods when needed, which the transform has already put
    /// back, so no trait adds a component to the card.
    /// </summary>
    public static class GALROVIA_TraitInjector
    {
        public static void AddTraitBehaviours(PlayableCard card)
        {
        }
    }
}
