using System.Collections.Generic;
using DiskCardGame;
using GALROVIA.Pelt;

namespace GALROVIA.Incorporal
{
    /// <summary>
    /// Marks a card as Incorporal while at least one source (such as a Netherworld slot) holds it so;
    /// the card shows the ghost look for as long as it is.
    /// </summary>
    public class IncorporalState : ManagedBehaviour
    {
        private readonly HashSet<object> sources = new HashSet<object>();

        public static IncorporalState GetOrCreate(PlayableCard card)
        {
            if (card == null) return null;
            return card.GetComponent<IncorporalState>() ?? card.gameObject.AddComponent<IncorporalState>();
        }

        public void Apply(object source)
        {
            sources.Add(source);
            GhostCard.Apply(GetComponent<PlayableCard>());
        }

        public void Remove(object source)
        {
            sources.Remove(source);
            if (sources.Count > 0) return;
            GhostCard.Remove(GetComponent<PlayableCard>());
            Destroy(this);
        }
    }
}
