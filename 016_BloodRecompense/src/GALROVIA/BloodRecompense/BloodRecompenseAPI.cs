/*
 * Adds a card ability: when the card that has it kills another card, a new card is made for the
 * killer's side. BloodRecompenseAPI.Init builds and registers the AbilityInfo and keeps the result
 * in a static field, which the behaviour reads for its Ability id, so Init must run before any
 * behaviour is used. BloodRecompenseRegistry maps a killer's card name to candidate spawn names
 * with normalized probabilities. On a kill, the behaviour picks a spawn from the card's extended
 * property, then from the registry, then falls back to Skeleton. It copies the killer's other
 * abilities onto the spawn and sends it to the player's hand or the opponent's queue.
 */
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using DiskCardGame;
using HarmonyLib;
using InscryptionAPI.Card;
using InscryptionAPI.Helpers;
using UnityEngine;

namespace GALROVIA.BloodRecompense
{
    public static class BloodRecompenseAPI
    {
        /// <summary>
        /// Holds the registered ability; it is null until Init has run.
        /// </summary>
        public static AbilityManager.FullAbility ability;

        public static void Init()
        {
            AbilityInfo info = ScriptableObject.CreateInstance<AbilityInfo>();
            info.name = "Blood Recompense";
            info.rulebookName = "Blood Recompense";
            info.metaCategories = new List<AbilityMetaCategory>
            {
                AbilityMetaCategory.Part1Rulebook,
                AbilityMetaCategory.Part1Modular
            };
            info.powerLevel = 3;
            info.opponentUsable = true;
            info.canStack = false;

            Texture icon = TextureHelper.GetImageAsTexture("GalroVia_Blood_Recompense.png");

            // rulebookDescription is not public, so it is set by reflection; if the field cannot
            // be found, the description is left unset.
            FieldInfo rulebookDescField = typeof(AbilityInfo).GetField(
                "rulebookDescription",
                BindingFlags.Instance | BindingFlags.NonPublic);
            if (rulebookDescField != null)
            {
                rulebookDescField.SetValue(
                    info,
                    "When [creature] kills another creature, a card is created.");
            }

            ability = AbilityManager.Add("GALROVIA", info, typeof(BloodRecompenseBehaviour), icon);

            // Marks the ability as learned in progression data, adding the id only once even if
            // Init runs again.
            if (!ProgressionData.Data.learnedAbilities.Contains(ability.Id))
            {
                ProgressionData.Data.learnedAbilities.Add(ability.Id);
            }
        }
    }

    public static class BloodRecompenseRegistry
    {
        /// <summary>
        /// Keyed by the killer's CardInfo name; registering a name again replaces its entry.
        /// </summary>
        private static readonly Dictionary<string, SpawnEntry> SpawnTable =
            new Dictionary<string, SpawnEntry>();

        private class SpawnEntry
        {
            /// <summary>
            /// Parallel arrays: Probabilities[i] is the chance of SpawnNames[i], and the values sum
            /// to about 1.
            /// </summary>
            public string[] SpawnNames;
            public float[] Probabilities;

            public SpawnEntry(string[] spawnNames, float[] probabilities)
            {
                SpawnNames = spawnNames;
                Probabilities = probabilities;
            }
        }

        public static void Init()
        {
            Register("Wolf", "WolfCub");
            Register("AntQueen", "Ant", "AntFlying");
            Register("Beehive", "Bee");
            Register("Cockroach", "Cockroach");
            Register("Elk", "ElkCub");
            Register("FieldMouse", "FieldMouse");
            Register("MantisGod", "Mantis");
            Register("MoldMan", "Mold");
            Register("Moose", "ElkCub");
            Register("Mothman_Stage3", "Mothman_Stage1");
            Register("Raven", "RavenEgg");
            Register("Smoke_Improved", "Smoke");
            Register("Snelk", "Snelk_Neck");
            Register("SquidBell", "DausBell");
            Register("Warren", "Rabbit");
            Register("DireWolf", "DireWolfCub");
            Register("RedHart", "ElkCub");
            Register("Bullfrog", "Tadpole");
            Register("Hydra", "HydraEgg");
            Register("Alpha", "WolfCub");
            Register("CagedWolf", "WolfCub");
            Register("Daus", "DausBell");
            Register("Pronghorn", "ElkCub");
            Register("PackRat", "GALROVIA_CONSUMABLE_SQUIRREL");
            Register("SquirrelBall", "Squirrel");
            Register("Kraken", "SquidBell", "SquidCards", "SquidMirror");
            Register("Angler_Talking", "Angler_Fish_More", "Angler_Fish_Dood", "Angler_Fish_Bad");
            Register("CatUndead", "Cat");
            Register("DeadPets", "Goat");
            Register("FieldMouse_Fused", "FieldMouse_Fused");
            Register("Amalgam", "Wolf", "Elk", "Raven", "AntQueen", "Adder");
            Register("Cuckoo", "RavenEgg");
        }

        // ✅ 只传卡片名（均匀分布）
        public static void Register(string cardName, params string[] spawnNames)
        {
            if (string.IsNullOrEmpty(cardName) || spawnNames == null || spawnNames.Length == 0)
                return;

            // Each name gets an equal share, e.g. three names give 1/3 each.
            float[] uniform = new float[spawnNames.Length];
            float p = 1f / spawnNames.Length;
            for (int i = 0; i < uniform.Length; i++)
                uniform[i] = p;

            // The names array is cloned, so later changes to the caller's array do not alter the
            // table.
            SpawnTable[cardName] = new SpawnEntry((string[])spawnNames.Clone(), uniform);
        }

        // ✅ 带概率权重的注册
        public static void Register(string cardName, string[] spawnNames, params float[] probabilities)
        {
            // Any invalid input makes the call return silently, which leaves an existing entry for
            // that card unchanged.
            if (string.IsNullOrEmpty(cardName) || spawnNames == null || spawnNames.Length == 0 ||
                probabilities == null || probabilities.Length != spawnNames.Length)
                return;

            float sum = 0f;
            for (int i = 0; i < probabilities.Length; i++)
            {
                // A negative, NaN or infinite weight rejects the whole registration.
                if (probabilities[i] < 0f || float.IsNaN(probabilities[i]) || float.IsInfinity(probabilities[i]))
                    return;
                sum += probabilities[i];
            }

            if (sum <= 0f || float.IsNaN(sum) || float.IsInfinity(sum))
                return;

            // Weights are scaled to sum to 1, e.g. 2, 1, 1 becomes 0.5, 0.25, 0.25.
            float[] normalized = new float[probabilities.Length];
            for (int i = 0; i < probabilities.Length; i++)
                normalized[i] = probabilities[i] / sum;

            SpawnTable[cardName] = new SpawnEntry((string[])spawnNames.Clone(), normalized);
        }

        /// <summary>
        /// Returns null when the card has no entry, so the caller can fall back to another spawn.
        /// </summary>
        public static CardInfo GetSpawn(CardInfo source, int seed)
        {
            if (source == null) return null;
            SpawnEntry entry;
            if (!SpawnTable.TryGetValue(source.name, out entry)) return null;
            if (entry.SpawnNames == null || entry.SpawnNames.Length == 0) return null;

            int index = 0;
            // A single candidate needs no roll and always uses index 0.
            if (entry.SpawnNames.Length > 1)
            {
                // The roll 0..9999 maps to r in [0, 1). For Kraken's three equal shares, roll 5000
                // gives r = 0.5, which passes the 0.333 boundary but not 0.667, so index 1,
                // SquidCards, is chosen.
                int roll = SeededRandom.Range(0, 10000, seed);
                float r = roll / 10000f;

                float cumulative = 0f;
                for (int i = 0; i < entry.Probabilities.Length; i++)
                {
                    cumulative += entry.Probabilities[i];
                    if (r < cumulative)
                    {
                        index = i;
                        break;
                    }
                }

                // Float rounding can leave the summed shares just under r; in that case the last
                // name is used. After a break, r is below cumulative, so this does not fire.
                if (r >= cumulative)
                    index = entry.SpawnNames.Length - 1;
            }

            return CardLoader.GetCardByName(entry.SpawnNames[index]);
        }
    }

    public class BloodRecompenseBehaviour : AbilityBehaviour
    {
        public override Ability Ability => BloodRecompenseAPI.ability.Id;

        /// <summary>
        /// The trigger fires only for deaths where this card is the killer.
        /// </summary>
        public override bool RespondsToOtherCardDie(
            PlayableCard card,
            CardSlot deathSlot,
            bool fromCombat,
            PlayableCard killer)
        {
            return killer == Card;
        }

        /// <summary>
        /// Returns the save file's current random seed and advances the private randomSeed field by
        /// one through reflection. With no save file it returns 0. If the field is missing, it logs
        /// an error and still returns the current seed.
        /// </summary>
        private static int GetBloodRecompenseSeed()
        {
            SaveFile saveFile = SaveManager.SaveFile;
            if (saveFile == null)
                return 0;

            int currentSeed = saveFile.GetCurrentRandomSeed();
            FieldInfo seedField = AccessTools.Field(typeof(SaveFile), "randomSeed");
            if (seedField != null)
            {
                int randomSeed = (int)seedField.GetValue(saveFile);
                seedField.SetValue(saveFile, randomSeed + 1);
            }
            else
            {
                Debug.LogError("[BloodRecompense] 找不到 SaveFile.randomSeed，无法推进随机种子。");
            }

            return currentSeed;
        }

        public override IEnumerator OnOtherCardDie(
            PlayableCard deadCard,
            CardSlot deathSlot,
            bool fromCombat,
            PlayableCard killer)
        {
            yield return base.PreSuccessfulTriggerSequence();

            if (Card == null || deadCard == null)
                yield break;

            // A spawn named in this extended property on the card takes priority over the
            // registry, and no seed is used when it resolves.
            string spawnName = Card.Info.GetExtendedProperty("GALROVIA.BloodRecompenseInfo");
            CardInfo spawn = null;

            if (!string.IsNullOrEmpty(spawnName))
            {
                spawn = CardLoader.GetCardByName(spawnName);
            }

            if (spawn == null)
            {
                int seed = GetBloodRecompenseSeed();
                spawn = BloodRecompenseRegistry.GetSpawn(Card.Info, seed);
            }

            // Used when neither the extended property nor the registry produced a card.
            if (spawn == null)
            {
                spawn = CardLoader.GetCardByName("Skeleton");
            }

            if (spawn == null)
                yield break;

            // Changes below are made to the clone, not to the CardInfo returned by the loader.
            spawn = spawn.Clone() as CardInfo;
            if (spawn == null)
                yield break;

            CopyAbilities(spawn);

            if (!Card.OpponentCard)
            {
                // Switches the camera to the default view, with short pauses before and after, so
                // the card is added to the hand in that view.
                if (Singleton<ViewManager>.Instance.CurrentView != View.Default)
                {
                    yield return new WaitForSeconds(0.2f);
                    Singleton<ViewManager>.Instance.SwitchToView(View.Default, false, false);
                    yield return new WaitForSeconds(0.2f);
                }

                PlayableCard playerCard = CardSpawner.SpawnPlayableCard(spawn);
                if (playerCard == null)
                    yield break;

                yield return Singleton<PlayerHand>.Instance
                    .AddCardToHand(playerCard, Vector3.zero);
                // The player branch ends here, so LearnAbility below runs only after an opponent's
                // card triggers.
                yield break;
            }

            yield return SpawnEnemyCard(spawn);
            yield return base.LearnAbility(0.5f);
        }

        /// <summary>
        /// Queues the spawn in a free opponent slot. If every slot already has a queued card, it
        /// merges a temporary copy's stats into a random queued card with the same name. If none
        /// has that name, nothing is created.
        /// </summary>
        private IEnumerator SpawnEnemyCard(CardInfo spawn)
        {
            Opponent opponent = Singleton<TurnManager>.Instance.Opponent;
            if (opponent == null)
                yield break;

            CardSlot freeSlot = FindFreeQueueSlot(opponent);

            if (freeSlot != null)
            {
                yield return opponent.QueueCard(spawn, freeSlot);
                yield break;
            }

            PlayableCard same = FindSameQueuedCard(opponent, spawn.name);
            if (same == null)
                yield break;

            PlayableCard temp = CardSpawner.SpawnPlayableCard(spawn);
            if (temp == null)
                yield break;

            MergeCardStats(same, temp);
            // The temporary card only supplies stats for the merge and is destroyed afterward.
            Object.Destroy(temp.gameObject);
        }

        /// <summary>
        /// A slot counts as taken only when a queued card targets it; cards already on the board
        /// are not checked. Slots are checked in the board's order, and the first free one is
        /// returned.
        /// </summary>
        private CardSlot FindFreeQueueSlot(Opponent opponent)
        {
            foreach (CardSlot slot in Singleton<BoardManager>.Instance.OpponentSlotsCopy)
            {
                bool occupied = opponent.Queue.Exists(x =>
                    x != null && x.QueuedSlot == slot);

                if (!occupied)
                    return slot;
            }
            return null;
        }

        private PlayableCard FindSameQueuedCard(Opponent opponent, string name)
        {
            List<PlayableCard> matches = new List<PlayableCard>();

            foreach (PlayableCard card in opponent.Queue)
            {
                if (card == null) continue;
                if (card.Info.name == name) matches.Add(card);
            }

            if (matches.Count == 0)
                return null;

            // Picks among equal-name queued cards with Unity's unseeded Random; the upper bound is
            // exclusive, so every index is valid.
            return matches[Random.Range(0, matches.Count)];
        }

        /// <summary>
        /// Adds source's full Attack and Health to target as a temporary mod, e.g. a 1/1 source
        /// gives +1/+1, along with any abilities target lacks, each listed once. No mod is added
        /// when there is nothing to change.
        /// </summary>
        private void MergeCardStats(PlayableCard target, PlayableCard source)
        {
            if (target == null || source == null)
                return;

            CardModificationInfo mod = new CardModificationInfo();
            mod.fromCardMerge = true;
            mod.abilities = new List<Ability>();

            mod.attackAdjustment = source.Attack;
            mod.healthAdjustment = source.Health;

            if (source.Info.Abilities != null)
            {
                foreach (Ability a in source.Info.Abilities)
                {
                    if (a == Ability.None || target.HasAbility(a) || mod.abilities.Contains(a))
                        continue;

                    mod.abilities.Add(a);
                }
            }

            if (source.Info.Mods != null)
            {
                foreach (CardModificationInfo sourceMod in source.Info.Mods)
                {
                    if (sourceMod == null || sourceMod.abilities == null) continue;

                    foreach (Ability a in sourceMod.abilities)
                    {
                        if (a == Ability.None || target.HasAbility(a) || mod.abilities.Contains(a))
                            continue;

                        mod.abilities.Add(a);
                    }
                }
            }

            if (mod.attackAdjustment == 0 && mod.healthAdjustment == 0 && mod.abilities.Count == 0)
                return;

            target.AddTemporaryMod(mod);
            // The card is refreshed so its new stats and abilities show on it.
            target.OnStatsChanged();
            target.RenderCard();
        }

        /// <summary>
        /// Gives the spawn one mod with every ability of the killer, from its base info and
        /// temporary mods, each listed once. Blood Recompense itself is left out, so the spawn does
        /// not inherit it from the killer.
        /// </summary>
        private void CopyAbilities(CardInfo spawn)
        {
            CardModificationInfo mod = new CardModificationInfo();
            mod.fromCardMerge = true;
            mod.abilities = new List<Ability>();

            foreach (Ability a in Card.Info.Abilities)
            {
                if (a == Ability) continue;
                if (!mod.abilities.Contains(a))
                    mod.abilities.Add(a);
            }

            if (Card.TemporaryMods != null)
            {
                foreach (CardModificationInfo tempMod in Card.TemporaryMods)
                {
                    if (tempMod == null || tempMod.abilities == null) continue;

                    foreach (Ability a in tempMod.abilities)
                    {
                        if (a == Ability) continue;
                        if (!mod.abilities.Contains(a))
                            mod.abilities.Add(a);
                    }
                }
            }

            // Nothing is added when the killer has no other abilities.
            if (mod.abilities.Count == 0)
                return;

            spawn.Mods.Add(mod);
        }
    }
}
