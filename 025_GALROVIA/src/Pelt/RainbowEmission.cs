using DiskCardGame;

namespace GALROVIA.Pelt
{
    /// <summary>
    /// Makes the card's portrait glow.
    /// </summary>
    public class RainbowEmission : CardAppearanceBehaviour
    {
        public static Appearance ID;

        public override void ApplyAppearance()
        {
            base.Card.RenderInfo.forceEmissivePortrait = true;
        }
    }
}
