// Stand-in for the card game's tribes: the tribe ids and the tribes a card belongs to.
using System.Collections.Generic;

namespace DiskCardGame
{
    public enum Tribe { None, Squirrel, Bird, Canine, Hooved, Reptile, Insect, NUM_TRIBES }

    public partial class CardInfo
    {
        public List<Tribe> tribes = new List<Tribe>();
    }
}
