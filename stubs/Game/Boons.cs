// Stand-in for the card game's boons: each boon's data, the boons the run's deck holds, and a battle's
// boons: at its start a behaviour is made for each boon held and activated; it then hears the battle's triggers.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace DiskCardGame
{
    public partial class BoonData : ScriptableObject
    {
        public enum Type { None }
        public Type type;
        public string displayedName;
        public string description;
        public Texture icon;
        public Texture cardArt;
    }

    public static partial class BoonsUtil
    {
        /// <summary>Every boon the game knows; the modding library adds its own.</summary>
        public static readonly List<BoonData> AllData = new List<BoonData>();
        /// <summary>The stand-in's own table: how each boon's behaviour is made on the battle's boon handler (the modding library fills it).</summary>
        public static readonly Dictionary<BoonData.Type, Func<GameObject, TriggerReceiver>> Behaviours = new Dictionary<BoonData.Type, Func<GameObject, TriggerReceiver>>();
        public static BoonData GetData(BoonData.Type type) => AllData.FirstOrDefault(b => b.type == type);
    }

    public partial class DeckInfo
    {
        public List<BoonData.Type> boonIds = new List<BoonData.Type>();
        public List<BoonData> Boons => boonIds.Select(BoonsUtil.GetData).ToList();
        public void AddBoon(BoonData.Type boonType) => boonIds.Add(boonType);
    }

    public partial class BoonsHandler : Singleton<BoonsHandler>
    {
        /// <summary>The behaviours of the boons held in this battle.</summary>
        public List<TriggerReceiver> ActiveBoons { get; } = new List<TriggerReceiver>();

        /// <summary>A battle's start: a behaviour for each boon the run's deck holds, and each that answers runs its activation.</summary>
        public IEnumerator ActivatePreCombatBoons()
        {
            foreach (var old in ActiveBoons) Destroy(old);
            ActiveBoons.Clear();
            foreach (var boon in RunState.Run.playerDeck.Boons)
                if (boon != null && BoonsUtil.Behaviours.TryGetValue(boon.type, out var make)) ActiveBoons.Add(make(gameObject));
            foreach (var receiver in ActiveBoons.ToList())
                if ((bool)receiver.GetType().GetMethod("RespondsToPreBoonActivation").Invoke(receiver, null))
                    yield return (IEnumerator)receiver.GetType().GetMethod("OnPreBoonActivation").Invoke(receiver, null);
        }
    }
}
