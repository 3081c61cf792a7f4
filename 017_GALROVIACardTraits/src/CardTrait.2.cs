/*
 * Holds the "GALROVIA_" prefixed trait names that the Harmony patches pass to
 * CardTraitHelper.HasTrait to decide whether a card gets custom behaviour.
 */
using DiskCardGame;
using UnityEngine;

namespace GALROVIA.CardTraits;

/// <summary>
/// Identifies traits for card and opponent behavior.
/// </summary>
public static class CardTrait
{
    public const string Featherless = "GALROVIA_Featherless";
    public const string Jackal = "GALROVIA_Jackal";
    public const string WeakHatchling = "GALROVIA_WeakHatchling";
    public const string Infinite = "GALROVIA_Infinite";
    public const string CarnivalMaster = "GALROVIA_CarnivalMaster";
    public const string PuppetMaster = "GALROVIA_PuppetMaster";
}
