using System.Collections.Generic;
using DiskCardGame;
using UnityEngine;

namespace GALROVIA.SmallSigils
{
    public enum SmallSigilType { Slow, Speed, Gluttony, Poison, Blaze }

    /// <summary>
    /// Gives stacks to cards. Stacks sit on the card itself, so they last for the battle and go
    /// with the card when it dies.
    /// </summary>
    public static class SmallSigilManager
    {
        public static void AddStacks(PlayableCard card, SmallSigilType type, int amount)
        {
            SmallSigilStacks stacks = card.GetComponent<SmallSigilStacks>() ?? card.gameObject.AddComponent<SmallSigilStacks>();
            stacks.counts.TryGetValue(type, out int count);
            stacks.counts[type] = count + amount;
            SmallSigilRuleManager.Log(card, $"gains {amount} {type} ({count + amount})");
        }
    }

    /// <summary>The stacks one card holds, and how often its Gluttony has triggered this battle.</summary>
    public class SmallSigilStacks : MonoBehaviour
    {
        public readonly Dictionary<SmallSigilType, int> counts = new Dictionary<SmallSigilType, int>();
        public int gluttonyTriggers;

        /// <summary>Takes up to <paramref name="max"/> whole sets of <paramref name="per"/> stacks; returns how many it took.</summary>
        public int Spend(SmallSigilType type, int per, int max = int.MaxValue)
        {
            counts.TryGetValue(type, out int count);
            int sets = Mathf.Min(count / per, max);
            counts[type] = count - sets * per;
            return sets;
        }
    }
}
