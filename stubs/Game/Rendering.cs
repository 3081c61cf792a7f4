// Stand-in for the card game's card rendering: redrawing a card and its on-board effects shows nothing here.
namespace DiskCardGame
{
    public partial class Card
    {
        public void RenderCard() { }
    }

    public partial class PlayableCard
    {
        public void UpdateFaceUpOnBoardEffects() { }
    }
}
