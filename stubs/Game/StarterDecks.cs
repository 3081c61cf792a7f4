// Stand-in for the card game's starter decks: a deck's title and icon.
using UnityEngine;

namespace DiskCardGame
{
    public partial class StarterDeckInfo : ScriptableObject
    {
        public string title;
        public Texture iconSprite;
    }
}
