// Stand-in for the modding library's tribe manager: each new tribe gets a fresh Tribe id, its icon, and
// whether the tribe choice offers it.
using System.Collections.Generic;
using DiskCardGame;
using UnityEngine;

namespace InscryptionAPI.Card
{
    public static partial class TribeManager
    {
        public class TribeInfo
        {
            public Tribe tribe;
            public string guid;
            public string name;
            public Texture2D icon;
            public bool tribeChoice;
            public Texture2D cardback;
        }

        public static readonly List<TribeInfo> NewTribes = new List<TribeInfo>();

        public static Tribe Add(string guid, string name, Texture2D tribeIcon = null, bool appearInTribeChoices = false, Texture2D choiceCardbackTexture = null)
        {
            var tribe = (Tribe)((int)Tribe.NUM_TRIBES + 1 + NewTribes.Count);
            NewTribes.Add(new TribeInfo { tribe = tribe, guid = guid, name = name, icon = tribeIcon, tribeChoice = appearInTribeChoices, cardback = choiceCardbackTexture });
            return tribe;
        }
    }
}
