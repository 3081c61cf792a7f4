// Stand-in for the modding library's way to make and register a new card in one call.
using DiskCardGame;
using UnityEngine;

namespace InscryptionAPI.Card
{
    public static partial class CardManager
    {
        public static CardInfo New(string modPrefix, string name, string displayName, int attack, int health, string description = null)
        {
            var info = ScriptableObject.CreateInstance<CardInfo>();
            info.name = name;
            info.displayedName = displayName;
            info.baseAttack = attack;
            info.baseHealth = health;
            Add(modPrefix, info);
            return info;
        }
    }
}
