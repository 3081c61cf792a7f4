// Stand-in for the card game's card looks: appearance behaviours a card info names, the render info they
// change, and the stats layer whose material shows a card in play.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DiskCardGame
{
    public partial class CardRenderInfo
    {
        public Texture baseTextureOverride;
        public bool forceEmissivePortrait;
    }

    public abstract partial class CardAppearanceBehaviour : ManagedBehaviour
    {
        public enum Appearance { None = 0, NUM_APPEARANCES = 100 }

        /// <summary>The behaviour type for each appearance; the modding library adds its own.</summary>
        public static readonly Dictionary<Appearance, Type> BehaviourTypes = new Dictionary<Appearance, Type>();

        public Card Card => GetComponent<Card>();
        public abstract void ApplyAppearance();
    }

    public partial class CardInfo
    {
        public List<CardAppearanceBehaviour.Appearance> appearanceBehaviour = new List<CardAppearanceBehaviour.Appearance>();
    }

    public partial class Card
    {
        public CardRenderInfo RenderInfo { get; } = new CardRenderInfo();

        /// <summary>Adds the behaviour of each appearance the card names and applies it.</summary>
        protected void ApplyAppearanceBehaviours(List<CardAppearanceBehaviour.Appearance> appearances)
        {
            foreach (var appearance in appearances)
                if (CardAppearanceBehaviour.BehaviourTypes.TryGetValue(appearance, out var type))
                    ((CardAppearanceBehaviour)gameObject.AddComponent(type)).ApplyAppearance();
        }
    }

    /// <summary>The layer that draws a card's face in play; its material shows the copied render texture.</summary>
    public partial class RenderStatsLayer : ManagedBehaviour
    {
        public Material Material { get; set; } = new Material();
        protected PlayableCard PlayableCard => GetComponent<PlayableCard>();

        public void AssignCopiedRenderTexture(Texture tex, bool emission) => Material.SetTexture(emission ? "_EmissionMap" : "_MainTex", tex);
    }

    public partial class PlayableCard
    {
        private RenderStatsLayer statsLayer;
        public RenderStatsLayer StatsLayer => statsLayer ??= gameObject.AddComponent<RenderStatsLayer>();
    }
}
