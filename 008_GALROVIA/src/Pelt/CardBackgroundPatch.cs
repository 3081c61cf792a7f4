/*
 * Adds a background appearance to eight named cards by hooking a Harmony prefix onto
 * Card.ApplyAppearanceBehaviours. Initialize installs the prefix. On each call, the prefix looks
 * up the card's Info.name in a fixed table and appends the mapped appearance to the list before
 * the original method runs.
 */
using System.Collections.Generic;
using HarmonyLib;
using DiskCardGame;

namespace GALROVIA.Pelt
{
    internal static class CardBackgroundPatch
    {
        /// <summary>
        /// Keys must match CardInfo.name exactly, case included; several cards can share one
        /// background.
        /// </summary>
        private static readonly Dictionary<string, CardAppearanceBehaviour.Appearance> CardBackgrounds =
            new Dictionary<string, CardAppearanceBehaviour.Appearance>
            {
                { "GALROVIA_NEPENTHES", GalroViaPlantBackground.ID },
                { "GALROVIA_STRANGLEVIEN", GalroViaPlantBackground.ID },
                { "GALROVIA_GEARGRASS", GalroViaPlantBackground.ID },
                { "GALROVIA_RATATOSK", GalroViaMythBackground.ID },
                { "GALROVIA_NIDHOGG", GalroViaMythBackground.ID },
                { "GALROVIA_VEDRFOLNIR", GalroViaMythBackground.ID },
                { "GALROVIA_HOLLOWGAZE", GalroViaEerieForestBackground.ID },
                { "GALROVIA_SIREN", GalroViaMythBackground.ID },
            };

        public static void Initialize(Harmony harmony)
        {
            harmony.Patch(AccessTools.Method(typeof(Card), "ApplyAppearanceBehaviours", new[] { typeof(List<CardAppearanceBehaviour.Appearance>) }), prefix: new HarmonyMethod(AccessTools.Method(typeof(CardBackgroundPatch), "Prefix", null, null)));
        }

        private static void Prefix(Card __instance, List<CardAppearanceBehaviour.Appearance> appearances)
        {
            // These null guards keep the prefix from throwing inside the game's own call.
            if (__instance == null) { return; }
            if (__instance.Info == null) { return; }

            string cardName = __instance.Info.name;

            if (appearances == null) { return; }
            CardAppearanceBehaviour.Appearance appearance;
            if (!CardBackgrounds.TryGetValue(cardName, out appearance)) { return; }

            // Skipping an appearance already in the list keeps it from being applied twice.
            if (appearances.Contains(appearance))
            {
                return;
            }

            appearances.Add(appearance);
        }
    }
}
