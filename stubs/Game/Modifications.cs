// Stand-in for the card game's card modifications: the id that marks a modification as one of a kind.
namespace DiskCardGame
{
    public partial class CardModificationInfo
    {
        public string singletonId;
    }
}
