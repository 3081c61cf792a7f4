// Stand-in for the card game's card face in play: rendering a card has its displayer show the icons of
// its sigils, an overridden icon in place of a sigil's own.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace DiskCardGame
{
    public partial class CardRenderInfo
    {
        public readonly Dictionary<Ability, Texture> overriddenAbilityIcons = new Dictionary<Ability, Texture>();
        /// <summary>The icons shown, one a sigil, as the displayer last drew them.</summary>
        public List<Texture> shownAbilityIcons = new List<Texture>();
    }

    public partial class CardDisplayer3D : ManagedBehaviour
    {
        public void DisplayAbilityIcons(CardRenderInfo renderInfo, PlayableCard playableCard) =>
            renderInfo.shownAbilityIcons = playableCard.GetAbilities().Distinct()
                .Select(a => renderInfo.overriddenAbilityIcons.TryGetValue(a, out var icon) ? icon : AbilitiesUtil.GetInfo(a)?.abilityIcon).ToList();
    }

    public partial class PlayableCard
    {
        /// <summary>Draws the card anew: its displayer shows its sigils' icons.</summary>
        public void RenderCard() => (GetComponent<CardDisplayer3D>() ?? gameObject.AddComponent<CardDisplayer3D>()).DisplayAbilityIcons(RenderInfo, this);
    }
}
