// Stand-in for the modding library's extended ability behaviour: a sigil that gives passive attack or
// health to cards on the board (the library's plugin adds these to the game's passive buffs), or that
// adds slots for its card to attack.
using System.Collections.Generic;
using DiskCardGame;

namespace InscryptionAPI.Card
{
    public abstract partial class ExtendedAbilityBehaviour : AbilityBehaviour
    {
        public virtual int GetPassiveAttackBuff(PlayableCard target) => 0;
        public virtual int GetPassiveHealthBuff(PlayableCard target) => 0;
        public virtual bool RespondsToGetOpposingSlots() => false;
        public virtual List<CardSlot> GetOpposingSlots(List<CardSlot> originalSlots, List<CardSlot> otherAddedSlots) => new List<CardSlot>();
    }
}
