/*
 * Card appearance that replaces a card's base texture with the eerie forest background. The image
 * is loaded on first use and cached in a static field shared by every card with this appearance.
 */
using DiskCardGame;
using InscryptionAPI.Helpers;
using UnityEngine;

namespace GALROVIA.Pelt
{
    public class GalroViaEerieForestBackground : CardAppearanceBehaviour
    {
        public static Appearance ID;

        private static Texture2D BackgroundTexture;

        public override void ApplyAppearance()
        {
            if (BackgroundTexture == null)
            {
                BackgroundTexture = TextureHelper.GetImageAsTexture("GalroVia_Eerie_Forest_Background.png");
            }

            base.Card.RenderInfo.baseTextureOverride = BackgroundTexture;
        }
    }
}
