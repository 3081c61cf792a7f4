/*
 * Registers the mod's Ascension challenges with InscryptionAPI and gives the other patches one
 * place to look them up. Each challenge has a static info field, filled only by Register, plus
 * name and description constants used as its title and card text. The ChallengeType properties
 * turn each field into its AscensionChallenge value, or into None while the field is still null,
 * so patches can call ChallengeIsActive without their own null check. Register must run before any
 * patch reads these fields, and it registers incompatibilities last because those read the filled
 * fields.
 */
using BepInEx;
using BepInEx.Configuration;
using DiskCardGame;
using HarmonyLib;
using InscryptionAPI.Ascension;
using InscryptionAPI.Helpers;
using PritaTor;
using System;
using UnityEngine;

namespace PritaTor
{
    public static class ChallengeRegistry
    {
        // ==========================================
        // FIELDS
        // ==========================================
        public static AscensionChallengeInfo NoGrowthChallenge;
        /// <summary>
        /// Name constants become the titles given to ChallengeManager. The Bad Things, Broken Start
        /// and Dizzy Starters titles are typed again as literal dialogue keys in
        /// ChallengeIntroDialoguePatch instead of being read from here, so renaming one does not
        /// rename the other.
        /// </summary>
        public const string NoGrowthName = "No Growth";
        public const string NoGrowthDescription = "Fledgling sigils no longer evolve. They only grant +1 Power and +1 Health.";
        public static AscensionChallengeInfo NoWoodcarverChallenge;
        public const string NoWoodcarverName = "No Woodcarver";
        public const string NoWoodcarverDescription = "You will no longer encounter Woodcarver choice nodes.";
        /// <summary>
        /// Read through its type property by DizzyStartersPatch at NewRun and by the intro dialogue
        /// patch.
        /// </summary>
        public static AscensionChallengeInfo DizzyStartersChallenge;
        public const string DizzyStartersName = "Dizzy Starters";
        public const string DizzyStartersDescription = "All creatures in your starting deck gain the Random sigil.";
        /// <summary>
        /// DoubleTrialTotemPatch reads this field directly and null-checks it itself, while
        /// DoubleTrialPatch goes through the type property.
        /// </summary>
        public static AscensionChallengeInfo DoubleTrialChallenge;
        public const string DoubleTrialName = "Double Trial";
        public const string DoubleTrialDescription = "All Totem battles in this run have bases with the Double Strike sigil.";
        /// <summary>
        /// Only the intro dialogue patch checks this challenge, through its type property.
        /// </summary>
        public static AscensionChallengeInfo BrokenStartChallenge;
        public const string BrokenStartName = "Broken Start";
        public const string BrokenStartDescription = "One of your starting pelts is replaced with a Broken Pelt.";
        /// <summary>
        /// The only challenge with two conflict pairs: Dizzy Starters and vanilla
        /// SubmergeSquirrels.
        /// </summary>
        public static AscensionChallengeInfo BadThingsChallenge;
        public const string BadThingsName = "Bad Things";
        public const string BadThingsDescription = "One of your starting creatures is replaced with a Broken Pelt.";
        /// <summary>
        /// Players see the title "Elephant Bosses", not the field name. It is paired against
        /// vanilla GrizzlyMode, and ElephantGrizzlyPhasePatch checks it to force the Grizzly glitch
        /// phase.
        /// </summary>
        public static AscensionChallengeInfo ElephantModeChallenge;
        public const string ElephantModeName = "Elephant Bosses";
        public const string ElephantModeDescription = "On the second turn, the Boss will fill the board with Elephants.";
        public static AscensionChallengeInfo BrokenBagChallenge;
        public const string BrokenBagName = "Broken Bag";
        public const string BrokenBagDescription = "You will not encounter the Hourglass, Skinning Knife, Scissors, or CuckooClock.";
        public static AscensionChallengeInfo NeverStarvationChallenge;
        public const string NeverStarvationName = "Never Starvation";
        public const string NeverStarvationDescription = "You will never encounter starvation, even when there are no cards left to draw.";
        public static AscensionChallengeInfo WaterForestChallenge;
        public const string WaterForestName = "Water Forest";
        public const string WaterForestDescription = "Turn one of your spaces into a Submerge Slot.";
        public static AscensionChallengeInfo HallucinationSlotChallenge;
        /// <summary>
        /// The title says "Forest" while the field and icon file names say Slot.
        /// </summary>
        public const string HallucinationSlotName = "Hallucination Forest";
        public const string HallucinationSlotDescription = "Turn one of your spaces into a Hallucination Slot.";
        public static AscensionChallengeInfo StartledSlotChallenge;
        public const string StartledSlotName = "Startled Forest";
        public const string StartledSlotDescription = "Turn one of your spaces into a Startled Slot.";
        public static AscensionChallengeInfo OverkillPunishmentChallenge;
        public const string OverkillPunishmentName = "Overkill Punishment";
        public const string OverkillPunishmentDescription = "Leshy's overkill damage also affects your hand.";
        public static AscensionChallengeInfo FireOfFamineChallenge;
        public const string FireOfFamineName = "Fire of Famine";
        public const string FireOfFamineDescription = "Campfire nodes may now devour cards even on the first visit to the fire.";
        public static AscensionChallengeInfo NoSurvivorsChallenge;
        public const string NoSurvivorsName = "No Survivors";
        public const string NoSurvivorsDescription = "Campfire nodes now have no survivors.";
        public static AscensionChallengeInfo MoneyShortageChallenge;
        public const string MoneyShortageName = "Money Shortage";
        public const string MoneyShortageDescription = "You cannot obtain Gold Teeth through normal means.";
        public static AscensionChallengeInfo BoonBoxChallenge;
        public const string BoonBoxName = "Boon Box";
        public const string BoonBoxDescription = "An additional reward box appears after boss battles.";

        // ==========================================
        // CHALLENGE TYPE PROPERTIES
        // ==========================================
        public static AscensionChallenge NoGrowthChallengeType =>
            NoGrowthChallenge != null ? NoGrowthChallenge.challengeType : AscensionChallenge.None;

        /// <summary>
        /// Every property here follows this pattern. For example, before Register runs,
        /// DizzyStartersChallengeType returns AscensionChallenge.None, so DizzyStartersPatch asks
        /// ChallengeIsActive about None instead of dereferencing a null field.
        /// </summary>
        public static AscensionChallenge NoWoodcarverChallengeType =>
            NoWoodcarverChallenge != null ? NoWoodcarverChallenge.challengeType : AscensionChallenge.None;

        public static AscensionChallenge DizzyStartersChallengeType =>
            DizzyStartersChallenge != null ? DizzyStartersChallenge.challengeType : AscensionChallenge.None;

        public static AscensionChallenge DoubleTrialChallengeType =>
            DoubleTrialChallenge != null ? DoubleTrialChallenge.challengeType : AscensionChallenge.None;

        public static AscensionChallenge BrokenStartChallengeType =>
            BrokenStartChallenge != null ? BrokenStartChallenge.challengeType : AscensionChallenge.None;

        public static AscensionChallenge BadThingsChallengeType =>
            BadThingsChallenge != null ? BadThingsChallenge.challengeType : AscensionChallenge.None;

        /// <summary>
        /// Read by ElephantGrizzlyPhasePatch each time a boss checks for the glitch phase.
        /// </summary>
        public static AscensionChallenge ElephantModeChallengeType =>
            ElephantModeChallenge != null ? ElephantModeChallenge.challengeType : AscensionChallenge.None;

        public static AscensionChallenge BrokenBagChallengeType =>
            BrokenBagChallenge != null ? BrokenBagChallenge.challengeType : AscensionChallenge.None;

        public static AscensionChallenge NeverStarvationChallengeType =>
            NeverStarvationChallenge != null ? NeverStarvationChallenge.challengeType : AscensionChallenge.None;

        public static AscensionChallenge WaterForestChallengeType =>
            WaterForestChallenge != null ? WaterForestChallenge.challengeType : AscensionChallenge.None;

        public static AscensionChallenge HallucinationSlotChallengeType =>
            HallucinationSlotChallenge != null ? HallucinationSlotChallenge.challengeType : AscensionChallenge.None;

        public static AscensionChallenge StartledSlotChallengeType =>
            StartledSlotChallenge != null ? StartledSlotChallenge.challengeType : AscensionChallenge.None;

        public static AscensionChallenge OverkillPunishmentChallengeType =>
            OverkillPunishmentChallenge != null ? OverkillPunishmentChallenge.challengeType : AscensionChallenge.None;

        public static AscensionChallenge FireOfFamineChallengeType =>
            FireOfFamineChallenge != null ? FireOfFamineChallenge.challengeType : AscensionChallenge.None;

        public static AscensionChallenge NoSurvivorsChallengeType =>
            NoSurvivorsChallenge != null ? NoSurvivorsChallenge.challengeType : AscensionChallenge.None;

        public static AscensionChallenge MoneyShortageChallengeType =>
            MoneyShortageChallenge != null ? MoneyShortageChallenge.challengeType : AscensionChallenge.None;

        public static AscensionChallenge BoonBoxChallengeType =>
            BoonBoxChallenge != null ? BoonBoxChallenge.challengeType : AscensionChallenge.None;

        // ==========================================
        // REGISTRATION
        // ==========================================
        public static void Register()
        {
            // Add takes the plugin guid, title, description, point value, and then the normal and
            // activated icons. Every challenge here shares the "GALROVIA.Challenge" guid, and each
            // icon is loaded by file name, with a matching "_Activated" image for the selected
            // state.
            NoGrowthChallenge = ChallengeManager.Add(
                "GALROVIA.Challenge",
                NoGrowthName,
                NoGrowthDescription,
                15,
                TextureHelper.GetImageAsTexture("NoGrowth.png"),
                TextureHelper.GetImageAsTexture("NoGrowth_Activated.png")
            );

            // Same 15-point value as No Growth, Broken Start, Fire of Famine, No Survivors and
            // Money Shortage.
            NoWoodcarverChallenge = ChallengeManager.Add(
                "GALROVIA.Challenge",
                NoWoodcarverName,
                NoWoodcarverDescription,
                15,
                TextureHelper.GetImageAsTexture("NoWoodcarver.png"),
                TextureHelper.GetImageAsTexture("NoWoodcarver_Activated.png")
            );
            // A point value of 0, so choosing it adds nothing to the challenge total.
            DizzyStartersChallenge = ChallengeManager.Add(
                "GALROVIA.Challenge",
                DizzyStartersName,
                DizzyStartersDescription,
                0,
                TextureHelper.GetImageAsTexture("DizzyStarters.png"),
                TextureHelper.GetImageAsTexture("DizzyStarters_Activated.png")
            );

            // 100 points, the highest value in this list.
            DoubleTrialChallenge = ChallengeManager.Add(
                "GALROVIA.Challenge",
                DoubleTrialName,
                DoubleTrialDescription,
                100,
                TextureHelper.GetImageAsTexture("DoubleTrial.png"),
                TextureHelper.GetImageAsTexture("DoubleTrial_Activated.png")
            );
            // AddSpecific takes the same leading arguments plus more optional ones. Here those are
            // passed as null or 0, and only the final integer changes between calls: 2 here, 3 for
            // Bad Things and 1 for every later challenge.
            BrokenStartChallenge = ChallengeManager.AddSpecific(
                "GALROVIA.Challenge",
                BrokenStartName,
                BrokenStartDescription,
                15,
                TextureHelper.GetImageAsTexture("BrokenStart.png"),
                TextureHelper.GetImageAsTexture("BrokenStart_Activated.png"),
                null,
                0,
                null,
                null,
                null,
                2
            );
            // 20 points, the same as Startled Forest.
            BadThingsChallenge = ChallengeManager.AddSpecific(
                "GALROVIA.Challenge",
                BadThingsName,
                BadThingsDescription,
                20,
                TextureHelper.GetImageAsTexture("BadThings.png"),
                TextureHelper.GetImageAsTexture("BadThings_Activated.png"),
                null,
                0,
                null,
                null,
                null,
                3
            );
            // 50 points. It is made incompatible with vanilla Grizzly Mode in
            // ChallengeIncompatibilities.
            ElephantModeChallenge = ChallengeManager.AddSpecific(
                "GALROVIA.Challenge",
                ElephantModeName,
                ElephantModeDescription,
                50,
                TextureHelper.GetImageAsTexture("ElephantMode.png"),
                TextureHelper.GetImageAsTexture("ElephantMode_Activated.png"),
                null,
                0,
                null,
                null,
                null,
                1
            );
            // 50 points, the same as Elephant Bosses and Overkill Punishment.
            BrokenBagChallenge = ChallengeManager.AddSpecific(
                "GALROVIA.Challenge",
                BrokenBagName,
                BrokenBagDescription,
                50,
                TextureHelper.GetImageAsTexture("BrokenBag.png"),
                TextureHelper.GetImageAsTexture("BrokenBag_Activated.png"),
                null,
                0,
                null,
                null,
                null,
                1
            );
            // A negative point value: -15 subtracts from the total instead of adding to it.
            NeverStarvationChallenge = ChallengeManager.AddSpecific(
                "GALROVIA.Challenge",
                NeverStarvationName,
                NeverStarvationDescription,
                -15,
                TextureHelper.GetImageAsTexture("NeverStarvation.png"),
                TextureHelper.GetImageAsTexture("NeverStarvation_Activated.png"),
                null,
                0,
                null,
                null,
                null,
                1
            );
            // Water Forest and Hallucination Forest are worth 25 each, and Startled Forest is
            // worth 20.
            WaterForestChallenge = ChallengeManager.AddSpecific(
                "GALROVIA.Challenge",
                WaterForestName,
                WaterForestDescription,
                25,
                TextureHelper.GetImageAsTexture("WaterForest.png"),
                TextureHelper.GetImageAsTexture("WaterForest_Activated.png"),
                null,
                0,
                null,
                null,
                null,
                1
            );
            HallucinationSlotChallenge = ChallengeManager.AddSpecific(
                "GALROVIA.Challenge",
                HallucinationSlotName,
                HallucinationSlotDescription,
                25,
                TextureHelper.GetImageAsTexture("HallucinationSlot.png"),
                TextureHelper.GetImageAsTexture("HallucinationSlot_Activated.png"),
                null,
                0,
                null,
                null,
                null,
                1
            );
            StartledSlotChallenge = ChallengeManager.AddSpecific(
                "GALROVIA.Challenge",
                StartledSlotName,
                StartledSlotDescription,
                20,
                TextureHelper.GetImageAsTexture("StartledSlot.png"),
                TextureHelper.GetImageAsTexture("StartledSlot_Activated.png"),
                null,
                0,
                null,
                null,
                null,
                1
            );
            OverkillPunishmentChallenge = ChallengeManager.AddSpecific(
                "GALROVIA.Challenge",
                OverkillPunishmentName,
                OverkillPunishmentDescription,
                50,
                TextureHelper.GetImageAsTexture("OverkillPunishment.png"),
                TextureHelper.GetImageAsTexture("OverkillPunishment_Activated.png"),
                null,
                0,
                null,
                null,
                null,
                1
            );

            // Fire of Famine and No Survivors both change campfire nodes, and each is worth 15.
            FireOfFamineChallenge = ChallengeManager.AddSpecific(
                "GALROVIA.Challenge",
                FireOfFamineName,
                FireOfFamineDescription,
                15,
                TextureHelper.GetImageAsTexture("FireOfFamine.png"),
                TextureHelper.GetImageAsTexture("FireOfFamine_Activated.png"),
                null,
                0,
                null,
                null,
                null,
                1
            );
            NoSurvivorsChallenge = ChallengeManager.AddSpecific(
                "GALROVIA.Challenge",
                NoSurvivorsName,
                NoSurvivorsDescription,
                15,
                TextureHelper.GetImageAsTexture("NoSurvivors.png"),
                TextureHelper.GetImageAsTexture("NoSurvivors_Activated.png"),
                null,
                0,
                null,
                null,
                null,
                1
            );
            MoneyShortageChallenge = ChallengeManager.AddSpecific(
                "GALROVIA.Challenge",
                MoneyShortageName,
                MoneyShortageDescription,
                15,
                TextureHelper.GetImageAsTexture("MoneyShortage.png"),
                TextureHelper.GetImageAsTexture("MoneyShortage_Activated.png"),
                null,
                0,
                null,
                null,
                null,
                1
            );
            // The second -15 entry, alongside Never Starvation.
            BoonBoxChallenge = ChallengeManager.AddSpecific(
                "GALROVIA.Challenge",
                BoonBoxName,
                BoonBoxDescription,
                -15,
                TextureHelper.GetImageAsTexture("BoonBox.png"),
                TextureHelper.GetImageAsTexture("BoonBox_Activated.png"),
                null,
                0,
                null,
                null,
                null,
                1
            );

            // Must stay after every assignment above. RegisterMutual skips any pair whose info is
            // still null, so calling this earlier would register no conflicts.
            ChallengeIncompatibilities.RegisterAll();
        }
    }
}
