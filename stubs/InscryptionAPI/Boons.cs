// Stand-in for the modding library's boons: a new boon gets a fresh id and joins the game's boons, its
// behaviour made for it in each battle where the run holds it.
using System.Collections;
using System.Collections.Generic;
using DiskCardGame;
using UnityEngine;

namespace InscryptionAPI.Boons
{
    public static partial class BoonManager
    {
        public class FullBoon
        {
            public BoonData boon;
            public System.Type boonHandlerType;
            public BoonData.Type Id => boon.type;
        }

        public static readonly List<FullBoon> NewBoons = new List<FullBoon>();

        public static FullBoon New(string guid, string name, System.Type boonHandlerType, string rulebookDescription, Texture icon, Texture cardArt)
        {
            var data = ScriptableObject.CreateInstance<BoonData>();
            data.name = guid + "_" + name;
            data.displayedName = name;
            data.description = rulebookDescription;
            data.icon = icon;
            data.cardArt = cardArt;
            data.type = (BoonData.Type)(1000 + NewBoons.Count);
            var full = new FullBoon { boon = data, boonHandlerType = boonHandlerType };
            NewBoons.Add(full);
            BoonsUtil.AllData.Add(data);
            BoonsUtil.Behaviours[data.type] = go =>
            {
                var behaviour = (BoonBehaviour)go.AddComponent(boonHandlerType);
                behaviour.boon = full;
                return behaviour;
            };
            return full;
        }

        /// <summary>The rulebook pages the boon appears on.</summary>
        public static readonly Dictionary<BoonData.Type, List<AbilityMetaCategory>> RuleBookCategories = new Dictionary<BoonData.Type, List<AbilityMetaCategory>>();

        public static void AddRuleBookCategories(BoonData.Type type, params AbilityMetaCategory[] categories)
        {
            if (!RuleBookCategories.TryGetValue(type, out var list)) RuleBookCategories[type] = list = new List<AbilityMetaCategory>();
            list.AddRange(categories);
        }
    }

    /// <summary>A boon's behaviour in a battle: it hears the battle's triggers, and the boon activations at its start.</summary>
    public abstract partial class BoonBehaviour : TriggerReceiver
    {
        public BoonManager.FullBoon boon;

        public virtual bool RespondsToPreBoonActivation() => false;
        public virtual IEnumerator OnPreBoonActivation() { yield break; }

        /// <summary>The boon's card shown as it acts; animations do nothing here.</summary>
        public IEnumerator PlayBoonAnimation() { yield break; }
    }
}
