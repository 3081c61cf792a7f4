// Stand-in for the modding library's starter decks: each new deck keeps its title, icon and card names,
// and a challenge run can start with it.
using System.Collections.Generic;
using System.Linq;
using DiskCardGame;
using InscryptionAPI.Helpers;
using UnityEngine;

namespace InscryptionAPI.Ascension
{
    public static partial class StarterDeckManager
    {
        public class FullStarterDeck
        {
            public StarterDeckInfo Info { get; set; }
            public List<string> CardNames { get; set; }
        }

        public static readonly List<FullStarterDeck> NewDecks = new List<FullStarterDeck>();

        public static FullStarterDeck New(string pluginGuid, string title, string pathToIconTexture, string[] cardNames, int unlockLevel = 0)
        {
            var info = ScriptableObject.CreateInstance<StarterDeckInfo>();
            info.name = pluginGuid + "_" + title;
            info.title = title;
            info.iconSprite = TextureHelper.GetImageAsTexture(pathToIconTexture);
            var deck = new FullStarterDeck { Info = info, CardNames = cardNames.ToList() };
            NewDecks.Add(deck);
            return deck;
        }
    }
}
