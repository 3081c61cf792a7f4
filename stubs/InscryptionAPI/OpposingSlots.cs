// Stand-in for the modding library's extra attack slots: its plugin patches the game so that a card also
// attacks the slots its extended behaviours add; and the card extensions these sigils call.
using System.Collections.Generic;
using System.Linq;
using DiskCardGame;
using HarmonyLib;
using InscryptionAPI.Card;

namespace InscryptionAPI
{
    /// <summary>The card attacks the game's slots, then the slots each of its extended behaviours that answers adds.</summary>
    [HarmonyPatch(typeof(PlayableCard), nameof(PlayableCard.GetOpposingSlots))]
    internal static class OpposingSlotsPatch
    {
        private static void Postfix(PlayableCard __instance, ref List<CardSlot> __result)
        {
            var added = new List<CardSlot>();
            foreach (var behaviour in __instance.TriggerHandler.receivers.OfType<ExtendedAbilityBehaviour>().Where(b => b != null && b.RespondsToGetOpposingSlots()).ToList())
                added.AddRange(behaviour.GetOpposingSlots(new List<CardSlot>(__result), new List<CardSlot>(added)));
            __result.AddRange(added);
        }
    }
}

namespace InscryptionAPI.Card
{
    public static partial class CardExtensions
    {
        public static CardSlot OpposingSlot(this PlayableCard card) => card.Slot?.opposingSlot;

        public static List<CardModificationInfo> AllCardModificationInfos(this PlayableCard card) =>
            card.Info.Mods.Concat(card.TemporaryMods).ToList();

        public static void RemoveCardModificationInfo(this PlayableCard card, CardModificationInfo mod, bool updateDisplay = true)
        {
            if (card.TemporaryMods.Contains(mod)) card.RemoveTemporaryMod(mod, updateDisplay);
            else card.Info.Mods.Remove(mod);
        }
    }
}
