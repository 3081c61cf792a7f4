// Stand-in for the card game's portraits on a card in play: the portrait sprite it shows, switched by name.
using UnityEngine;

namespace DiskCardGame
{
    public partial class CardRenderInfo
    {
        public Sprite portrait;
        public Sprite portraitOverride;
    }

    public partial class PlayableCard
    {
        public void SwitchToPortrait(Sprite portrait) => RenderInfo.portrait = portrait;
    }
}
