// Stand-in for the card game's healing of a card in play: damage taken is taken back.
using UnityEngine;

namespace DiskCardGame
{
    public partial class PlayableCard
    {
        public void HealDamage(int amount) => Status.damageTaken = Mathf.Max(0, Status.damageTaken - amount);
    }
}
