// Stand-in for the card game's pixel-art stat icons: the sprite a stat icon shows in the pixel-art game.
using UnityEngine;

namespace DiskCardGame
{
    public partial class StatIconInfo
    {
        public Sprite pixelIconGraphic;
    }
}
