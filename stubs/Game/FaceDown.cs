// Stand-in for the card game's face-down cards and on-board effects: a card on the board refreshes its
// face-up effects once a frame; face-down is a flag.
namespace DiskCardGame
{
    public partial class PlayableCard
    {
        public bool FaceDown { get; private set; }

        public void SetFaceDown(bool faceDown, bool immediate = false) => FaceDown = faceDown;

        public void SetCardbackSubmerged() { }

        private void Update()
        {
            if (OnBoard && !Dead) UpdateFaceUpOnBoardEffects();
        }
    }
}
