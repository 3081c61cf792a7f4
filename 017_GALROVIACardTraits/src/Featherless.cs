/*
 * Two Harmony patches keep Flying off cards marked GALROVIA_Featherless. The ModifyCard prefix
 * strips Flying from a deck mod, queues the card's trait dialogue and skips the call if the mod
 * then does nothing. The ChooseAbility postfix replaces a Flying result from RandomAbility with
 * another learned ability.
 */
using HarmonyLib;
using DiskCardGame;
using InscryptionAPI.Card;

namespace GALROVIA.CardTraits
{
    [HarmonyPatch(typeof(DeckInfo), "ModifyCard")]
    public static class FeatherlessDeckModifyPatch
    {
        [HarmonyPrefix]
        public static bool Prefix(
            CardInfo card,
            CardModificationInfo mod)
        {
            if (card == null ||
                mod == null ||
                mod.abilities == null)
                return true;

            if (!mod.abilities.Contains(Ability.Flying))
                return true;

            // This patch checks only the extended property. Unlike CardTraitHelper.HasTrait, it
            // does not look at the singletonId of the card's mods.
            if (card.GetExtendedProperty("GALROVIA_Featherless") != "true")
                return true;

            mod.abilities.Remove(Ability.Flying);

            string dialogueID =
                card.GetExtendedProperty("GALROVIA_TraitDialogueID");

            string dialogue =
                card.GetExtendedProperty("GALROVIA_TraitDialogue");

            // The dialogue is queued rather than shown here because this prefix is not a
            // coroutine. The runner plays it from its Update on a later frame.
            CardTraitDialogueQueue.Add(
                dialogueID,
                dialogue
            );

            // This emptiness test also covers gem costs, special abilities and the stat icon.
            // Returning false skips ModifyCard only when nothing at all remains in the mod.
            if (mod.abilities.Count == 0 &&
                mod.attackAdjustment == 0 &&
                mod.healthAdjustment == 0 &&
                (mod.negateAbilities == null ||
                 mod.negateAbilities.Count == 0) &&
                (mod.addGemCost == null ||
                 mod.addGemCost.Count == 0) &&
                (mod.specialAbilities == null ||
                 mod.specialAbilities.Count == 0) &&
                mod.statIcon == SpecialStatIcon.None)
            {
                return false;
            }

            return true;
        }
    }


    [HarmonyPatch(typeof(RandomAbility), "ChooseAbility")]
    public static class FeatherlessRandomAbilityPatch
    {
        [HarmonyPostfix]
        public static void Postfix(
            RandomAbility __instance,
            ref Ability __result)
        {
            if (__instance == null)
                return;

            // Reads the card from RandomAbility's Card property by reflection with Traverse.
            var card =
                Traverse.Create(__instance)
                .Property("Card")
                .GetValue<PlayableCard>();

            if (card == null || card.Info == null)
                return;

            if (!CardTraitHelper.HasTrait(
                    card,
                    "GALROVIA_Featherless"))
                return;

            if (__result != Ability.Flying)
                return;

            // The candidates are Part1Modular abilities from GetLearnedAbilities with the
            // arguments shown, minus Flying and minus any ability the card already has.
            var abilities =
                AbilitiesUtil.GetLearnedAbilities(
                    false,
                    0,
                    5,
                    AbilityMetaCategory.Part1Modular
                );

            abilities.Remove(Ability.Flying);

            abilities.RemoveAll(
                x => card.HasAbility(x)
            );

            // The pick is seeded from the save file's current random seed, so the same seed gives
            // the same replacement. If no candidate is left, the result becomes Ability.None.
            if (abilities.Count > 0)
            {
                __result =
                    abilities[
                        SeededRandom.Range(
                            0,
                            abilities.Count,
                            SaveManager.SaveFile.GetCurrentRandomSeed()
                        )
                    ];
            }
            else
            {
                __result =
                    Ability.None;
            }
        }
    }
}
