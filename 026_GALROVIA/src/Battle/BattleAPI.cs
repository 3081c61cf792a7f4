/*
 * Builds twelve enemy encounter blueprints, each as a fixed list of turns whose cards carry their
 * own difficulty bands, so the same encounter plays different lineups at different difficulties.
 * Each blueprint is tagged with dominant tribes and given an overall difficulty range. All of it
 * lives in public static fields that Init fills and AddEncountersToRegions later reads. Init must
 * build every blueprint before it subscribes the region handler and syncs, because that sync runs
 * the handler, which adds the fields into the Forest, Wetlands and Alpine encounter lists.
 */
namespace GALROVIA.Battle {
    using BepInEx;
    using DiskCardGame;
    using HarmonyLib;
    using InscryptionAPI.Card;
    using InscryptionAPI.Encounters;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using UnityEngine;
    //using GALROVIA.Features.Card;
    using GALROVIA.Tribes;
    using InscryptionAPI;

    /// <summary>
    /// Static holder whose public fields let other code reach the built blueprints; there is no
    /// instance state.
    /// </summary>
    public static class BattleAPI
    {
        /// <summary>
        /// The difficulty bands are contiguous and don't overlap: 0–3, 4–8, 9–12 and 13–20.
        /// </summary>
        private const int EASY_MIN = 0;
        private const int EASY_MAX = 3;

        private const int LOW_MIN = 4;
        private const int LOW_MAX = 8;

        private const int MEDIUM_MIN = 9;
        private const int MEDIUM_MAX = 12;

        private const int HIGH_MIN = 13;
        /// <summary>
        /// Also the default upper bound of Card and the upper bound passed to every SetDifficulty
        /// call below.
        /// </summary>
        private const int HIGH_MAX = 20;

        /// <summary>
        /// Null until Init runs; AddEncountersToRegions adds these fields into region lists, so it
        /// must only run after Init has assigned them.
        /// </summary>
        public static EncounterBlueprintData WolfPack;
        public static EncounterBlueprintData SwarmCrisis;
        public static EncounterBlueprintData BoneCrisis;
        public static EncounterBlueprintData Attack;
        public static EncounterBlueprintData HoovedPack;
        public static EncounterBlueprintData Magic;
        public static EncounterBlueprintData Cat;
        public static EncounterBlueprintData Snake;
        public static EncounterBlueprintData Bird;
        public static EncounterBlueprintData Mosquito;
        public static EncounterBlueprintData Crab;
        public static EncounterBlueprintData StrangeHoovedPack;

        /// <summary>
        /// Wraps NewCardBlueprint so that only the card name and its difficulty band vary; the
        /// other arguments are held at 0, false, 0 and null for every card built here. With the
        /// defaults the band is 0–20, so a card given no band appears at every difficulty.
        /// </summary>
        private static EncounterBlueprintData.CardBlueprint Card(
            string cardName,
            int minDifficulty = EASY_MIN,
            int maxDifficulty = HIGH_MAX)
        {
            return EncounterManager.NewCardBlueprint(
                cardName,
                0,
                false,
                0,
                null,
                minDifficulty,
                maxDifficulty
            );
        }

        /// <summary>
        /// Builds the blueprints, sets their difficulty ranges, then hooks the region handler; it
        /// is meant to run once, from the plugin's Awake.
        /// </summary>
        public static void Init()
        {
            // One try covers everything: if any step throws, the remaining blueprints stay null
            // and the region handler is never registered, and only the log line below shows it.
            try
            {
                WolfPack = EncounterManager.New("GALROVIA_BATTLE_WOLF_PACK");
                // Each card in a turn carries its own band, so a turn's lineup depends on
                // difficulty. At difficulty 10 the first turn plays GALROVIA_WARG and WolfCub; at
                // 15 it plays GALROVIA_WARG and Wolf.
                WolfPack.AddTurns(
                    EncounterManager.CreateTurn(
                        Card("GALROVIA_WARG", EASY_MIN, HIGH_MAX),
                        Card("Rabbit", EASY_MIN, EASY_MAX),
                        Card("WolfCub", LOW_MIN, MEDIUM_MAX),
                        Card("Wolf", HIGH_MIN, HIGH_MAX)
                    ),
                    EncounterManager.CreateTurn(Card("WolfCub", EASY_MIN, LOW_MAX), Card("Wolf", MEDIUM_MIN, HIGH_MAX)),
                    EncounterManager.CreateTurn(
                        Card("Mole", LOW_MIN, LOW_MAX),
                        Card("WolfCub", MEDIUM_MIN, MEDIUM_MAX),
                        Card("Wolf", HIGH_MIN, HIGH_MAX)
                    ),
                    EncounterManager.CreateTurn(
                        Card("GALROVIA_WARG", LOW_MIN, HIGH_MAX),
                        Card("WolfCub", HIGH_MIN, HIGH_MAX)
                    ),
                    EncounterManager.CreateTurn(Card("Alpha", HIGH_MIN, HIGH_MAX))
                );
                WolfPack.AddDominantTribes(Tribe.Canine);


                // Trace: at difficulty 6 the turns hold WHORLTOOTH_WORM and Bee, then Bee, then
                // nothing, nothing, and Mole. At 15 they hold WHORLTOOTH_WORM and AntQueen, then
                // Ant, WASP, WHORLTOOTH_WORM and Mole.
                SwarmCrisis = EncounterManager.New("GALROVIA_BATTLE_SWARM_CRISIS");
                SwarmCrisis.AddTurns(
                    EncounterManager.CreateTurn(
                        Card("GALROVIA_WHORLTOOTH_WORM", EASY_MIN, HIGH_MAX),
                        Card("Bee", LOW_MIN, LOW_MAX),
                        Card("AntQueen", MEDIUM_MIN, HIGH_MAX)),
                    EncounterManager.CreateTurn(Card("Bee", EASY_MIN, LOW_MAX), Card("Ant", MEDIUM_MIN, HIGH_MAX)),
                    EncounterManager.CreateTurn(
                        Card("Bee", MEDIUM_MIN, MEDIUM_MAX),
                        Card("GALROVIA_WASP", HIGH_MIN, HIGH_MAX)),
                    EncounterManager.CreateTurn(Card("GALROVIA_WHORLTOOTH_WORM", HIGH_MIN, HIGH_MAX)),
                    EncounterManager.CreateTurn(Card("Mole", LOW_MIN, HIGH_MAX))
                );
                SwarmCrisis.AddDominantTribes(Tribe.Insect);


                BoneCrisis = EncounterManager.New("GALROVIA_BATTLE_BONE_CRISIS");
                // String turns here pass only a card name, with no band set in this code. The null
                // turns are cast so the call binds to the CardBlueprint overload, since a bare
                // null would match the string overload as well.
                BoneCrisis.AddTurns(
                     EncounterManager.CreateTurn(
                         Card("GALROVIA_GULPER_EEL", MEDIUM_MIN, HIGH_MAX),
                         Card("GALROVIA_ARMORED_CATFISH", EASY_MIN, HIGH_MAX)),
                     EncounterManager.CreateTurn("GALROVIA_BONEGULL"),
                     EncounterManager.CreateTurn((EncounterBlueprintData.CardBlueprint)null),
                     EncounterManager.CreateTurn("Mole"),
                     EncounterManager.CreateTurn("GALROVIA_BONEGULL"),
                     EncounterManager.CreateTurn(Card("DireWolfCub", HIGH_MIN, HIGH_MAX))
                 );
                // Because the encounter's range starts at 6, at difficulties 6–8 the first turn
                // holds only ARMORED_CATFISH; GULPER_EEL joins from 9.
                BoneCrisis.AddDominantTribes(Tribe.Bird);


                Attack = EncounterManager.New("GALROVIA_BATTLE_ATTACK");
                // An array of names puts two cards into the same turn, here Mantis and
                // MANTIS_SHRIMP together.
                Attack.AddTurns(
                    EncounterManager.CreateTurn(new[] { "Mantis", "GALROVIA_MANTIS_SHRIMP" }),
                    EncounterManager.CreateTurn(
                        Card("Mole", EASY_MIN, MEDIUM_MAX),
                        Card("Porcupine", HIGH_MIN, HIGH_MAX)),
                    EncounterManager.CreateTurn("Mantis"),
                    EncounterManager.CreateTurn(Card("GALROVIA_STAG_BEETLE", MEDIUM_MIN, HIGH_MAX)),
                    EncounterManager.CreateTurn((EncounterBlueprintData.CardBlueprint)null),
                    EncounterManager.CreateTurn(Card("GALROVIA_MANTIS_SHRIMP", HIGH_MIN, HIGH_MAX))
                );
                // TribesAPI comes from the GALROVIA.Tribes plugin, which the Plugin class declares
                // as a hard dependency.
                Attack.AddDominantTribes(TribesAPI.Crustacean);


                HoovedPack = EncounterManager.New("GALROVIA_BATTLE_HoovedPack");
                // Trace: at difficulty 2 only the first two turns hold cards, ANTELOPE and then
                // ElkCub. At 15 every turn holds at least one card: Mole with ANTELOPE, Bull,
                // ANTELOPE, Bull, Pronghorn, Elk.
                HoovedPack.AddTurns(
                    EncounterManager.CreateTurn(
                        Card("Mole", LOW_MIN, HIGH_MAX),
                        Card("GALROVIA_ANTELOPE", EASY_MIN, HIGH_MAX)),
                    EncounterManager.CreateTurn(
                        Card("ElkCub", EASY_MIN, LOW_MAX),
                        Card("Elk", MEDIUM_MIN, MEDIUM_MAX),
                        Card("Bull", HIGH_MIN, HIGH_MAX)),
                    EncounterManager.CreateTurn(
                        Card("ElkCub", LOW_MIN, LOW_MAX),
                        Card("GALROVIA_ANTELOPE", MEDIUM_MIN, HIGH_MAX)),
                    EncounterManager.CreateTurn(Card("Bull", HIGH_MIN, HIGH_MAX)),
                    EncounterManager.CreateTurn(Card("Pronghorn", HIGH_MIN, HIGH_MAX)),
                    EncounterManager.CreateTurn(Card("Elk", HIGH_MIN, HIGH_MAX))
                );
                HoovedPack.AddDominantTribes(Tribe.Hooved);


                // Every turn is built from plain names with no band set here, so the lineup does
                // not change with difficulty; only the encounter range set below, 9–20, limits
                // when it appears.
                Magic = EncounterManager.New("GALROVIA_BATTLE_MAGIC");
                Magic.AddTurns(
                    EncounterManager.CreateTurn(new[] { "GALROVIA_PUPPET_SAD", "QUALEREL_FEAR" }),
                    EncounterManager.CreateTurn(new[] { "Alpha", "QUALEREL_HAPPY" }),
                    EncounterManager.CreateTurn("GALROVIA_PUPPET_SAD"),
                    EncounterManager.CreateTurn("QUALEREL_FEAR"),
                    EncounterManager.CreateTurn("Mole")
                );
                Magic.AddDominantTribes(TribesAPI.Magic);


                Cat = EncounterManager.New("GALROVIA_BATTLE_CAT");
                // Turns one and three are identical; BLACK_PANTHER joins them from difficulty 9.
                Cat.AddTurns(
                    EncounterManager.CreateTurn(Card("GALROVIA_LYNX", EASY_MIN, HIGH_MAX), Card("GALROVIA_BLACK_PANTHER", MEDIUM_MIN, HIGH_MAX)),
                    EncounterManager.CreateTurn("Mole"),
                    EncounterManager.CreateTurn(Card("GALROVIA_LYNX", EASY_MIN, HIGH_MAX), Card("GALROVIA_BLACK_PANTHER", MEDIUM_MIN, HIGH_MAX)),
                    EncounterManager.CreateTurn(Card("GALROVIA_BLACK_PANTHER", LOW_MIN, MEDIUM_MAX), Card("GALROVIA_LION", HIGH_MIN, HIGH_MAX)),
                    EncounterManager.CreateTurn(Card("GALROVIA_LYNX", LOW_MIN, MEDIUM_MAX), Card("GALROVIA_BLACK_PANTHER", HIGH_MIN, HIGH_MAX))
                );
                Cat.AddDominantTribes(TribesAPI.Feline);


                Snake = EncounterManager.New("GALROVIA_BATTLE_SNAKE");
                // Trace at difficulty 4, the lowest this encounter allows: DART_FROG and Skink,
                // then Skink, then Mole, then two empty turns. At 15: DART_FROG and INK_ADDER,
                // Skink, INK_ADDER, INK_ADDER, TRICERATOPS.
                Snake.AddTurns(
                    EncounterManager.CreateTurn(
                        Card("GALROVIA_DART_FROG", EASY_MIN, HIGH_MAX),
                        Card("Skink", LOW_MIN, LOW_MAX),
                        Card("GALROVIA_INK_ADDER", MEDIUM_MIN, HIGH_MAX)),
                    EncounterManager.CreateTurn("Skink"),
                    EncounterManager.CreateTurn(
                        Card("Mole", LOW_MIN, LOW_MAX),
                        Card("GALROVIA_INK_ADDER", MEDIUM_MIN, HIGH_MAX)),
                    EncounterManager.CreateTurn(
                        Card("Skink", MEDIUM_MIN, MEDIUM_MAX),
                        Card("GALROVIA_INK_ADDER", HIGH_MIN, HIGH_MAX)),
                    EncounterManager.CreateTurn(Card("GALROVIA_TRICERATOPS", HIGH_MIN, HIGH_MAX))
                );
                Snake.AddDominantTribes(Tribe.Reptile);
                

                Bird = EncounterManager.New("GALROVIA_BATTLE_BIRD");
                // Kingfisher's band is 9–12 only, so above 12 the last turn plays nothing, while
                // MoleMan in the fourth turn appears only from 13.
                Bird.AddTurns(
                    EncounterManager.CreateTurn(
                        Card("Raven", EASY_MIN, HIGH_MAX),
                        Card("Porcupine", MEDIUM_MIN, MEDIUM_MAX),
                        Card("RavenEgg", HIGH_MIN, HIGH_MAX)),
                    EncounterManager.CreateTurn("Sparrow"),
                    EncounterManager.CreateTurn(
                        Card("RavenEgg", MEDIUM_MIN, MEDIUM_MAX),
                        Card("GALROVIA_HUNTER_DOVE", HIGH_MIN, HIGH_MAX)),
                    EncounterManager.CreateTurn(Card("MoleMan", HIGH_MIN, HIGH_MAX)),
                    EncounterManager.CreateTurn(Card("Kingfisher", MEDIUM_MIN, MEDIUM_MAX))
                );
                Bird.AddDominantTribes(Tribe.Bird);


                Mosquito = EncounterManager.New("GALROVIA_BATTLE_MOSQUITO");
                // The three duke bands, 0–8, 9–12 and 13–20, are contiguous, so the opening turn
                // plays exactly one duke variant at every difficulty from 0 to 20.
                Mosquito.AddTurns(
                    EncounterManager.CreateTurn(
                        Card("GALROVIA_MOSQUITO_DUKE_1", EASY_MIN, LOW_MAX),
                        Card("GALROVIA_MOSQUITO_DUKE", MEDIUM_MIN, MEDIUM_MAX),
                        Card("GALROVIA_MOSQUITO_DUKE_2", HIGH_MIN, HIGH_MAX)
                        )
                    );
                // Appends ten null-card turns one call at a time, giving eleven turns in all.
                for (int i = 0; i < 10; i++)
                    Mosquito.AddTurns(EncounterManager.CreateTurn((EncounterBlueprintData.CardBlueprint)null));
                Mosquito.AddDominantTribes(Tribe.Insect);


                Crab = EncounterManager.New("GALROVIA_BATTLE_CRAB");
                // HERMIT_CRAB's band is 4–8 only, so above 8 the second turn plays nothing.
                Crab.AddTurns(
                    EncounterManager.CreateTurn(
                        Card("GALROVIA_CRAB", EASY_MIN, HIGH_MAX),
                        Card("GALROVIA_LOBSTER", LOW_MIN, LOW_MAX)),
                    EncounterManager.CreateTurn(Card("GALROVIA_HERMIT_CRAB", LOW_MIN, LOW_MAX)),
                    EncounterManager.CreateTurn(
                        Card("Mole", LOW_MIN, HIGH_MAX),
                        Card("Kingfisher", MEDIUM_MIN, HIGH_MAX)),
                    EncounterManager.CreateTurn(Card("GALROVIA_LOBSTER", MEDIUM_MIN, HIGH_MAX)),
                    EncounterManager.CreateTurn(Card("GALROVIA_CRAB", HIGH_MIN, HIGH_MAX))
                );
                Crab.AddDominantTribes(TribesAPI.Crustacean);


                StrangeHoovedPack = EncounterManager.New("GALROVIA_BATTLE_STRANGE_HOOVED_PACK");
                // At difficulties 0–3 the third turn plays ElkCub; at 4–8 it plays BOAR instead,
                // and from 9 it plays DEFORMED_ANTLER_ELK.
                StrangeHoovedPack.AddTurns(
                    EncounterManager.CreateTurn(
                        Card("GALROVIA_DEFORMED_ANTLER_ELK_CUB", EASY_MIN, HIGH_MAX),
                        Card("Mole", LOW_MIN, HIGH_MAX)),
                    EncounterManager.CreateTurn(
                        Card("ElkCub", EASY_MIN, LOW_MAX),
                        Card("Elk", MEDIUM_MIN, MEDIUM_MAX)),
                    EncounterManager.CreateTurn(
                        Card("ElkCub", EASY_MIN, EASY_MAX),
                        Card("GALROVIA_BOAR", LOW_MIN, LOW_MAX),
                        Card("GALROVIA_DEFORMED_ANTLER_ELK", MEDIUM_MIN, HIGH_MAX)),
                    EncounterManager.CreateTurn(Card("Elk", MEDIUM_MIN, HIGH_MAX)),
                    EncounterManager.CreateTurn(Card("GALROVIA_BOAR", HIGH_MIN, HIGH_MAX))
                );
                StrangeHoovedPack.AddDominantTribes(Tribe.Hooved);


                // Encounter-level ranges, separate from the per-card bands: most start at 1, Snake
                // and Mosquito at 4, BoneCrisis and Attack at 6, Magic at 9. None of the twelve
                // starts at 0, so cards banded 0–3 can play only from difficulty 1.
                WolfPack.SetDifficulty(1, HIGH_MAX);

                SwarmCrisis.SetDifficulty(1, HIGH_MAX);

                BoneCrisis.SetDifficulty(6, HIGH_MAX);

                Attack.SetDifficulty(6, HIGH_MAX);

                HoovedPack.SetDifficulty(1, HIGH_MAX);

                Magic.SetDifficulty(MEDIUM_MIN, HIGH_MAX);

                Cat.SetDifficulty(1, HIGH_MAX);

                Snake.SetDifficulty(LOW_MIN, HIGH_MAX);

                Bird.SetDifficulty(1, HIGH_MAX);

                Mosquito.SetDifficulty(LOW_MIN, HIGH_MAX);

                Crab.SetDifficulty(1, HIGH_MAX);

                StrangeHoovedPack.SetDifficulty(1, HIGH_MAX);


                // Subscribes only after every blueprint is assigned, because the handler reads the
                // static fields.
                InscryptionAPI.Regions.RegionManager
                    .ModifyRegionsList += AddEncountersToRegions;
                // Syncing right after subscribing lets the new handler take part in this sync.
                InscryptionAPI.Regions.RegionManager
                    .SyncRegionList();
            }
            catch (Exception ex)
            {
                // The exception text is appended after the message, so its type and stack trace
                // reach the Unity log.
                UnityEngine.Debug.LogError(
                    "[GALROVIA] BattleAPI 初始化失败：\n" + ex
                );
            }
        }
        /// <summary>
        /// Mutates the given list in place and returns it. Mosquito goes into all three regions and
        /// StrangeHoovedPack into Forest and Alpine. Because each add is guarded, running the
        /// handler on every sync never duplicates an entry.
        /// </summary>
        private static List<RegionData> AddEncountersToRegions(
            List<RegionData> regions)
        {
            // A null list is passed through unchanged rather than throwing inside Find.
            if (regions == null)
                return regions;

            // Forest：狼群、黑暗魔法、猫科、吸血蚊、畸形蹄群
            RegionData forest = regions.Find(
                x => x != null && x.name == "Forest"
            );

            // A region that is missing by that exact name is skipped silently, with nothing
            // logged.
            if (forest != null)
            {
                // Some regions may have no encounter list yet; one is created so the adds below
                // don't throw.
                if (forest.encounters == null)
                    forest.encounters = new List<EncounterBlueprintData>();

                // The Contains guard keeps each blueprint in a region's list at most once, even
                // when the handler runs on a later sync.
                if (!forest.encounters.Contains(WolfPack))
                    forest.encounters.Add(WolfPack);
                if (!forest.encounters.Contains(Magic))
                    forest.encounters.Add(Magic);
                if (!forest.encounters.Contains(Cat))
                    forest.encounters.Add(Cat);
                if (!forest.encounters.Contains(Mosquito))
                    forest.encounters.Add(Mosquito);
                if (!forest.encounters.Contains(StrangeHoovedPack))
                    forest.encounters.Add(StrangeHoovedPack);
            }


            // Wetlands：虫群、骨崽风暴、尖牙集群、吸血蚊、螃蟹
            RegionData wetlands = regions.Find(
                x => x != null && x.name == "Wetlands"
            );

            // Same pattern as Forest: find by name, create the list if absent, add each blueprint
            // once.
            if (wetlands != null)
            {
                if (wetlands.encounters == null)
                    wetlands.encounters = new List<EncounterBlueprintData>();

                if (!wetlands.encounters.Contains(SwarmCrisis))
                wetlands.encounters.Add(SwarmCrisis);
                if (!wetlands.encounters.Contains(BoneCrisis))
                    wetlands.encounters.Add(BoneCrisis);
                if (!wetlands.encounters.Contains(Attack))
                    wetlands.encounters.Add(Attack);
                if (!wetlands.encounters.Contains(Mosquito))
                    wetlands.encounters.Add(Mosquito);
                if (!wetlands.encounters.Contains(Crab))
                    wetlands.encounters.Add(Crab);
            }

            // Alpine：蹄群、爬宠、鸟类、吸血蚊、畸形蹄群
            RegionData alpine = regions.Find(
                x => x != null && x.name == "Alpine"
            );

            // Same pattern again for Alpine, with the shared Mosquito and StrangeHoovedPack
            // blueprints added a second time to a different list.
            if (alpine != null)
            {
                if (alpine.encounters == null)
                    alpine.encounters = new List<EncounterBlueprintData>();

                if (!alpine.encounters.Contains(HoovedPack))
                    alpine.encounters.Add(HoovedPack);
                if (!alpine.encounters.Contains(Snake))
                    alpine.encounters.Add(Snake);
                if (!alpine.encounters.Contains(Bird))
                    alpine.encounters.Add(Bird);
                if (!alpine.encounters.Contains(Mosquito))
                    alpine.encounters.Add(Mosquito);
                if (!alpine.encounters.Contains(StrangeHoovedPack))
                    alpine.encounters.Add(StrangeHoovedPack);
            }

            // Returns the same list it received, now changed, for the region manager to use.
            return regions;
        }
    }
}
