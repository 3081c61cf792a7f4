// Stand-in for the card game's card modifications in full: cost changes, gems, special abilities and
// stat icons a mod can carry; plus the deck, trigger-handler and render calls that drop or hide a sigil.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace DiskCardGame
{
    public enum GemType { Green, Orange, Blue }

    public partial class CardModificationInfo
    {
        public int bloodCostAdjustment;
        public int bonesCostAdjustment;
        public int energyCostAdjustment;
        public List<GemType> addGemCost;
        public bool gemify;
        public bool fromOverclock;
        public List<SpecialTriggeredAbility> specialAbilities = new List<SpecialTriggeredAbility>();
        public SpecialStatIcon statIcon;
    }

    public partial class DeckInfo
    {
        /// <summary>Removes the first card of that name.</summary>
        public void RemoveCardByName(string name)
        {
            var card = Cards.FirstOrDefault(c => c.name == name);
            if (card != null) RemoveCard(card);
        }
    }

    public partial class CardTriggerHandler
    {
        /// <summary>The card loses the behaviours of that sigil.</summary>
        public void RemoveAbility(Ability ability)
        {
            foreach (var behaviour in receivers.OfType<AbilityBehaviour>().Where(b => b.Ability == ability).ToList())
            {
                receivers.Remove(behaviour);
                Object.Destroy(behaviour);
            }
        }
    }

    public partial class CardRenderInfo
    {
        public void OverrideAbilityIcon(Ability ability, Texture newIcon) => overriddenAbilityIcons[ability] = newIcon;
    }
}
