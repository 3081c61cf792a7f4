using DiskCardGame;
using HarmonyLib;
using System.Reflection;

namespace GALROVIA.CardHelper.Portrait
{
    /// <summary>
    /// Mirrors the tail state in the portrait each time TailOnHit sets it.
    /// </summary>
    [HarmonyPatch(
        typeof(TailOnHit),
        "SetTailLost"
    )]
    public static class TailPortraitPatch
    {
        public static void Postfix(
            TailOnHit __instance,
            bool lost
        )
        {
            if (__instance == null)
            {
                return;
            }

            PlayableCard card =
                GetCard(__instance);

            if (card == null || card.Info == null)
            {
                return;
            }

            if (lost)
            {
                TailPortraitSwitch
                    .SwitchToLostTail(card);
            }
            else
            {
                TailPortraitSwitch
                    .Reset(card);
            }
        }

        /// <summary>
        /// Reads the owning card by reflection from the AbilityBehaviour field "Card". Returns null
        /// if that field is not found.
        /// </summary>
        private static PlayableCard GetCard(
            TailOnHit behaviour
        )
        {
            FieldInfo field =
                typeof(AbilityBehaviour).GetField(
                    "Card",
                    BindingFlags.Instance |
                    BindingFlags.NonPublic |
                    BindingFlags.Public
                );

            if (field == null)
            {
                return null;
            }

            return field.GetValue(behaviour)
                as PlayableCard;
        }
    }
}
