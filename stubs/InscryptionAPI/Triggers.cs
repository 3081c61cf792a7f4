// Stand-in for the modding library's custom triggers: interfaces a card's behaviour implements, which
// the library's plugin calls at the matching moment of the game.
using DiskCardGame;

namespace InscryptionAPI.Triggers
{
    /// <summary>Asked, when a card is about to take damage, to change the amount.</summary>
    public interface IModifyDamageTaken
    {
        bool RespondsToModifyDamageTaken(PlayableCard target, int damage, PlayableCard attacker, int originalDamage);
        int OnModifyDamageTaken(PlayableCard target, int damage, PlayableCard attacker, int originalDamage);
        int TriggerPriority(PlayableCard target, int damage, PlayableCard attacker);
    }
}
