// Loads the parts as the game would, through the chainloader over the plugins folder, and prints what
// each plugin registered, its texts in the game's language.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using BepInEx;
using BepInEx.Bootstrap;
using DiskCardGame;
using InscryptionAPI.Card;
using InscryptionAPI.Ascension;
using InscryptionAPI.Boons;
using InscryptionAPI.Encounters;
using InscryptionAPI.Pelts;
using InscryptionAPI.Slots;

namespace GALROVIA.Host
{
    /// <summary>
    /// Keeps, from one plugin load to the next, how far each registry had grown at the last report.
    /// Each plugin's lines then show only what was registered since the report before. Load must
    /// take the first counts before any report runs.
    /// </summary>
    public static class Plugins
    {
        /// <summary>
        /// Set before any work, so a second call returns at once even if the first threw partway.
        /// It also keeps the PluginLoaded handler from being added twice.
        /// </summary>
        private static bool loaded;
        /// <summary>
        /// These counts are used as positions in each registry. Report prints only the entries past
        /// them, via Skip, then moves each count to the current size. Example: with 3 new abilities
        /// after one plugin and 5 after the next, the next report prints the 4th and 5th.
        /// tribesAdded plays the same part for TribeManager.NewTribes.
        /// </summary>
        private static int abilitiesSeen, cardsSeen, peltsSeen, appearancesSeen, iconsSeen, challengesSeen, slotsSeen, decksSeen, boonsSeen, tribesAdded, encountersSeen;
        /// <summary>
        /// Holds each card's tribe string as Tribes renders it at the last report, keyed by the
        /// card object. Report compares against it to list cards whose tribes a plugin changed.
        /// </summary>
        private static Dictionary<CardInfo, string> tribesSeen;

        /// <summary>The plugins folder that the build fills: plugins/ at the root of the checkout.</summary>
        public static string Folder
        {
            get
            {
                // Walks up from the program's base directory to the first folder holding
                // GALROVIA.sln and gives its plugins subfolder, which need not exist. The result
                // is the same however deep the build output sits.
                for (var dir = new DirectoryInfo(AppContext.BaseDirectory); dir != null; dir = dir.Parent)
                    if (File.Exists(Path.Combine(dir.FullName, "GALROVIA.sln")))
                        return Path.Combine(dir.FullName, "plugins");
                // Reached only when even the filesystem root, whose Parent is null, lacked the
                // solution file.
                throw new DirectoryNotFoundException("no GALROVIA.sln above " + AppContext.BaseDirectory);
            }
        }

        /// <summary>Loads every plugin once per process, runs the routines they started, then initialises the game's save file.</summary>
        public static void Load(TextWriter output)
        {
            if (loaded) return;
            loaded = true;
            // Counted before the chainloader starts, so the base cards already in AllData are not
            // reported as the first plugin's.
            cardsSeen = CardLoader.AllData.Count;
            tribesSeen = CardLoader.AllData.ToDictionary(c => c, Tribes);
            // Subscribed before Start because Start raises PluginLoaded for each plugin as it
            // loads. All reports go to the writer given to this first call.
            Chainloader.PluginLoaded += info => Report(info, output);
            // Passes the assembly that defines AbilityManager as already loaded, so plugin classes
            // in it load together with the folder's DLLs.
            Chainloader.Start(Folder, typeof(AbilityManager).Assembly);
            // The game's first frames: the routines the plugins started run to their end.
            UnityEngine.Engine.Run(Enumerable.Empty<object>().GetEnumerator());
            SaveManager.SaveFile.Initialize();
        }

        /// <summary>
        /// Runs right after each plugin is created, so anything registered between two reports is
        /// credited to the later plugin. Every count is moved to the current size before returning,
        /// some right after their own loop, the rest at the end.
        /// </summary>
        private static void Report(PluginInfo info, TextWriter output)
        {
            output.WriteLine($"plugin {info.Metadata.Name} {info.Metadata.Version} ({info.Metadata.GUID})");
            foreach (var ability in AbilityManager.NewAbilities.Skip(abilitiesSeen))
            {
                // Marks abilities that the progression data already counts as learned.
                var learned = ProgressionData.LearnedAbility(ability.Id) ? ", learned" : "";
                // The rulebook text is read through Description because its field is not public.
                output.WriteLine($"  sigil {Localization.Translate(ability.Info.rulebookName)} (power {ability.Info.powerLevel}{learned}): {Localization.Translate(Description(ability.Info))}");
            }
            foreach (var icon in StatIconManager.AllStatIcons.Skip(iconsSeen))
                output.WriteLine($"  stat icon {Localization.Translate(icon.Info.rulebookName)}: {Localization.Translate(icon.Info.rulebookDescription)}");
            foreach (var card in CardLoader.AllData.Skip(cardsSeen))
                output.WriteLine($"  card {card.name} \"{Localization.Translate(card.displayedName)}\" {card.baseAttack}/{card.baseHealth}");
            foreach (var pelt in PeltManager.AllNewPelts.Skip(peltsSeen))
                output.WriteLine($"  pelt {pelt.peltCardName} ({pelt.peltTierName}): buy {pelt.BuyPrice}, sell {pelt.baseSellPrice}" + (pelt.isSoldByTrapper ? ", sold by the trapper" : ""));
            foreach (var look in CardAppearanceBehaviourManager.NewAppearances.Skip(appearancesSeen))
                output.WriteLine($"  appearance {look.Name}");
            foreach (var challenge in ChallengeManager.NewChallenges.Skip(challengesSeen))
            {
                // Null when the challenge has no incompatibility getter. The getter receives every
                // challenge known so far. A challenge with no info from AscensionChallengesUtil is
                // shown by its enum name.
                var incompatible = challenge.IncompatibleChallengeGetter?.Invoke(ChallengeManager.AllChallenges.ToArray())
                    .Select(c => Localization.Translate(AscensionChallengesUtil.GetInfo(c)?.title ?? c.ToString())).ToList();
                // The "Not with" part is added only for a non-empty list; a null list compares as
                // false.
                output.WriteLine($"  challenge {Localization.Translate(challenge.Challenge.title)} ({challenge.Challenge.pointValue}): {Localization.Translate(challenge.Challenge.description)}"
                    + (incompatible?.Count > 0 ? " Not with: " + string.Join(", ", incompatible) : ""));
            }
            foreach (var slot in SlotModificationManager.AllSlotModifications.Skip(slotsSeen))
                output.WriteLine($"  slot modification {slot.Name}");
            foreach (var deck in StarterDeckManager.NewDecks.Skip(decksSeen))
                output.WriteLine($"  starter deck {deck.Info.title}: {string.Join(", ", deck.CardNames)}");
            decksSeen = StarterDeckManager.NewDecks.Count;
            foreach (var boon in BoonManager.NewBoons.Skip(boonsSeen))
                output.WriteLine($"  boon {Localization.Translate(boon.boon.displayedName)}: {Localization.Translate(boon.boon.description)}");
            boonsSeen = BoonManager.NewBoons.Count;
            foreach (var tribe in TribeManager.NewTribes.Skip(tribesAdded))
                output.WriteLine($"  tribe {tribe.name}" + (tribe.tribeChoice ? ", offered in the tribe choice" : ""));
            // Only cards in the last snapshot are compared, so a card this plugin added is not
            // listed twice. Because names come from registered tribes, a card also shows here when
            // its tribe value just gained a name, for example going from "42" to that tribe's
            // name.
            foreach (var card in CardLoader.AllData.Where(c => tribesSeen.TryGetValue(c, out var t) && t != Tribes(c)))
                output.WriteLine($"  card {card.name} tribes: {Tribes(card)}");
            tribesAdded = TribeManager.NewTribes.Count;
            // Retaken after the comparison, so the next plugin is compared against the tribes as
            // this one left them.
            tribesSeen = CardLoader.AllData.ToDictionary(c => c, Tribes);
            foreach (var encounter in EncounterManager.NewEncounters.Skip(encountersSeen))
                output.WriteLine($"  encounter {encounter.name} (difficulty {encounter.minDifficulty}-{encounter.maxDifficulty}) in "
                    + string.Join(", ", RegionData.Regions.Where(r => r.encounters.Contains(encounter)).Select(r => r.name)));
            encountersSeen = EncounterManager.NewEncounters.Count;
            challengesSeen = ChallengeManager.NewChallenges.Count;
            slotsSeen = SlotModificationManager.AllSlotModifications.Count;
            peltsSeen = PeltManager.AllNewPelts.Count;
            appearancesSeen = CardAppearanceBehaviourManager.NewAppearances.Count;
            abilitiesSeen = AbilityManager.NewAbilities.Count;
            cardsSeen = CardLoader.AllData.Count;
            iconsSeen = StatIconManager.AllStatIcons.Count;
        }

        /// <summary>
        /// Names each tribe value by the first registered tribe with that value, else by the enum's
        /// own name, which is a number for values outside the enum. The joined string is what
        /// Report compares, so order counts too.
        /// </summary>
        private static string Tribes(CardInfo card) =>
            string.Join(", ", card.tribes.Select(t => TribeManager.NewTribes.Find(n => n.tribe == t)?.name ?? t.ToString()));

        /// <summary>The rulebook text, which the game keeps in a non-public field.</summary>
        public static string Description(AbilityInfo info) =>
            (string)typeof(AbilityInfo).GetField("rulebookDescription", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(info);
    }
}
