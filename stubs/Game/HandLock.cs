// Stand-in for the card game's hand lock: a flag set while the player may not play cards.
namespace DiskCardGame
{
    public partial class PlayerHand
    {
        public bool PlayingLocked { get; set; }
    }
}
