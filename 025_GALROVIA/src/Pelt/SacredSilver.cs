using DiskCardGame;
using InscryptionAPI.Helpers;
using UnityEngine;

namespace GALROVIA.Pelt
{
    /// <summary>
    /// Gives the card a silver face, loaded once like the backgrounds.
    /// </summary>
    public class SacredSilver : CardAppearanceBehaviour
    {
        public static Appearance ID;

        private static Texture2D SilverTexture;

        public override void ApplyAppearance()
        {
            if (SilverTexture == null)
            {
                SilverTexture = TextureHelper.GetImageAsTexture("GalroVia_Sacred_Silver.png");
            }

            base.Card.RenderInfo.baseTextureOverride = SilverTexture;
        }
    }
}
