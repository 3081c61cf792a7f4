// Stand-in for the card game's tail sigil: a card records whether it has lost its tail.
namespace DiskCardGame
{
    public partial class TailOnHit : AbilityBehaviour
    {
        public override Ability Ability => Ability.TailOnHit;

        public void SetTailLost(bool lost) => tailLost = lost;

        private bool tailLost;
    }
}
