// Stand-in for the card game's special stat icons: an icon's behaviour on a card gives that card's
// attack and/or health from what it counts on the board.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace DiskCardGame
{
    public enum SpecialStatIcon { None, Ants, Bones, Mirror, CardsInHand, SacrificesThisTurn, GreenGems, Bell, NUM_ICONS }

    public enum SpecialTriggeredAbility { None, BellProximity, Daus, NUM_ABILITIES = 100 }

    public partial class StatIconInfo : ScriptableObject
    {
        public SpecialStatIcon iconType;
        public string rulebookName;
        public string rulebookDescription;
        public Texture iconGraphic;
        public List<AbilityMetaCategory> metaCategories = new List<AbilityMetaCategory>();
        public bool appliesToAttack;
        public bool appliesToHealth;

        /// <summary>Every stat icon the game knows; the modding library adds its own.</summary>
        public static readonly List<StatIconInfo> AllIconInfo = new List<StatIconInfo>
        {
            new StatIconInfo { iconType = SpecialStatIcon.Bell, rulebookName = "Bell Proximity", appliesToAttack = true },
        };
    }

    public partial class CardInfo
    {
        public SpecialStatIcon specialStatIcon;
        public List<SpecialTriggeredAbility> specialAbilities = new List<SpecialTriggeredAbility>();
        public List<SpecialTriggeredAbility> SpecialAbilities => specialAbilities;
    }

    public static partial class AbilitiesUtil
    {
        /// <summary>The behaviour type a card gets for each special ability; the modding library fills it.</summary>
        public static readonly Dictionary<SpecialTriggeredAbility, Type> SpecialBehaviourTypes = new Dictionary<SpecialTriggeredAbility, Type>
        {
            [SpecialTriggeredAbility.BellProximity] = typeof(BellProximity),
            [SpecialTriggeredAbility.Daus] = typeof(Daus),
        };
    }

    public partial class SpecialCardBehaviour : TriggerReceiver
    {
        public PlayableCard PlayableCard => GetComponent<PlayableCard>();
    }

    public abstract partial class VariableStatBehaviour : SpecialCardBehaviour
    {
        protected abstract SpecialStatIcon IconType { get; }
        protected abstract int[] GetStatValues();

        /// <summary>The attack and health the icon gives now, zero on a side it does not apply to.</summary>
        internal int StatValue(int index)
        {
            var info = StatIconInfo.AllIconInfo.FirstOrDefault(i => i.iconType == IconType);
            bool applies = info != null && (index == 0 ? info.appliesToAttack : info.appliesToHealth);
            return applies ? GetStatValues()[index] : 0;
        }
    }

    public partial class PlayableCard
    {
        private int VariableStat(int index) => GetComponent<VariableStatBehaviour>()?.StatValue(index) ?? 0;

        private void AddSpecialBehaviours(CardInfo info)
        {
            foreach (var special in info.SpecialAbilities)
                if (AbilitiesUtil.SpecialBehaviourTypes.TryGetValue(special, out var type))
                    TriggerHandler.receivers.Add((TriggerReceiver)gameObject.AddComponent(type));
        }
    }
}
