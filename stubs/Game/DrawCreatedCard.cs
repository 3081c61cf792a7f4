// Stand-in for the card game's sigils that draw a created card into the hand, and the helpers they use.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace DiskCardGame
{
    public abstract partial class AbilityBehaviour
    {
        /// <summary>A seed from the run's seed, which each call moves on, and the turn, so each draw is new.</summary>
        protected int GetRandomSeed() => SaveManager.SaveFile.NextRandomSeed() + Singleton<TurnManager>.Instance.TurnNumber;

        /// <summary>The mods of the card's info, less those that give one of the abilities named.</summary>
        protected List<CardModificationInfo> GetNonDefaultModsFromSelf(params Ability[] abilitiesToRemove) =>
            Card.Info.Mods.Where(m => !m.abilities.Any(abilitiesToRemove.Contains)).ToList();
    }

    public abstract partial class DrawCreatedCard : AbilityBehaviour
    {
        protected abstract CardInfo CardToDraw { get; }

        /// <summary>Makes the card to draw and puts it into the player's hand.</summary>
        protected IEnumerator CreateDrawnCard()
        {
            CardInfo info = CardToDraw;
            if (info != null)
                yield return Singleton<PlayerHand>.Instance.AddCardToHand(CardSpawner.SpawnPlayableCard(info));
        }
    }
}
