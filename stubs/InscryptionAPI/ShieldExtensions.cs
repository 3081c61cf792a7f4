// Stand-in for the modding library's card extension asking whether a card has a shield.
using DiskCardGame;

namespace InscryptionAPI.Card
{
    public static class ShieldExtensions
    {
        public static bool HasShield(this PlayableCard card) => ShieldManager.HasShield(card);
    }
}
