// Plays a battle file on the game stand-in, a step a line, and prints the board after each step.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using DiskCardGame;
using InscryptionAPI.Ascension;
using InscryptionAPI.Card;
using InscryptionAPI.Slots;
using UnityEngine;

namespace GALROVIA.Host
{
    /// <summary>
    /// Reads a script of text commands and drives the game with them, one line at a time. Read
    /// turns each line into an IEnumerator, which Engine.Run executes, followed by one more frame.
    /// A printout of the board, the run or the rulebook follows each step. Static fields carry what
    /// steps collect (challenge screen text, boss reward offers, whether a battle ended, the boss
    /// opponent) until the next printout clears them, so this state is shared by every instance.
    /// </summary>
    public class BattleFile
    {
        /// <summary>
        /// Every printout is written to this writer; the class never closes it.
        /// </summary>
        private readonly TextWriter output;

        /// <summary>Starts a new battle on a fresh board.</summary>
        public BattleFile(TextWriter output)
        {
            this.output = output;
            // bossOpponent is static, so a new BattleFile drops any boss left over from an earlier
            // battle file.
            bossOpponent = null;
            Battle.New();
        }

        public void Play(IEnumerable<string> lines)
        {
            // The result of Step is ignored, so an unreadable line is reported in the output and
            // play continues with the next line.
            foreach (var line in lines) Step(line);
        }

        /// <summary>Plays one line; false when it could not be read and was skipped.</summary>
        public bool Step(string line)
        {
            line = line.Trim();
            // Blank lines and lines starting with "#" are comments: they print nothing and count
            // as read.
            if (line.Length == 0 || line.StartsWith("#")) return true;
            output.WriteLine("> " + line);
            IEnumerator action;
            // Only FormatException is caught; any other exception thrown by Read or by running the
            // step leaves Step. Read checks a command's arguments before it acts, so a rejected
            // line has not changed the game.
            try { action = Read(line); }
            catch (FormatException e)
            {
                output.WriteLine("  skipped: " + e.Message);
                return false;
            }
            Engine.Run(action);
            // The game runs on: one more frame, in which each behaviour's Update sees the step's outcome.
            Engine.Run(OneFrame());
            // Each command chooses its printout: node and newrun show the run's state, rulebook
            // shows the rulebook, and every other command shows the board.
            if (line.StartsWith("node") || line.StartsWith("newrun")) PrintRun();
            else if (line == "rulebook") PrintRulebook();
            else PrintBoard();
            return true;
        }

        private static IEnumerator Read(string line)
        {
            // The line is split into at most three words, so the third keeps its spaces: "player 1
            // Squirrel 2/3 [X, Y]" gives "player", "1" and "Squirrel 2/3 [X, Y]".
            var words = line.Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
            var board = Singleton<BoardManager>.Instance;
            var hand = Singleton<PlayerHand>.Instance;
            switch (words[0])
            {
                case "player":
                case "opponent":
                    if (words.Length < 3) throw new FormatException("expected: " + words[0] + " SLOT CARD");
                    // GetSlots(true) is the player's row and GetSlots(false) the opponent's; the
                    // card is created straight into the slot, with no cost paid.
                    var slot = Slot(board.GetSlots(words[0] == "player"), words[1]);
                    return board.CreateCardInSlot(MakeCard(words[2]), slot);
                case "queue":
                    if (words.Length < 3) throw new FormatException("expected: queue SLOT CARD");
                    // The slot index counts along the opponent's row, because the opponent is the
                    // one who plays queued cards.
                    return Queue(MakeCard(words[2]), Slot(board.opponentSlots, words[1]));
                case "hand":
                    if (words.Length < 2) throw new FormatException("expected: hand CARD");
                    // Substring(5) drops the word "hand" and one space; MakeCard trims any further
                    // spaces. "deck" below uses the same offset because its command word has the
                    // same length.
                    return hand.AddCardToHand(CardSpawner.SpawnPlayableCard(MakeCard(line.Substring(5))));
                case "play":
                    // The split here has no limit: "play 0 2 1 3" plays hand card 0 into player
                    // slot 2 and sacrifices the cards in slots 1 and 3.
                    var numbers = line.Split(' ', StringSplitOptions.RemoveEmptyEntries).Skip(1).ToList();
                    // The hand index is checked against the current hand; each slot number is
                    // checked later by Slot.
                    if (numbers.Count < 2 || !int.TryParse(numbers[0], out int index) || index < 0 || index >= hand.CardsInHand.Count)
                        throw new FormatException("expected: play INDEX SLOT [SACRIFICE-SLOT ...] with INDEX a card in hand");
                    var sacrifices = numbers.Skip(2).Select(n => Slot(board.playerSlots, n)).ToList();
                    return PlayFromHand(hand.CardsInHand[index], Slot(board.playerSlots, numbers[1]), sacrifices);
                case "turn":
                    if (words.Length < 2 || (words[1] != "player" && words[1] != "opponent"))
                        throw new FormatException("expected: turn player|opponent");
                    // PlayTurn is passed true for the player's turn and false for the opponent's.
                    return Singleton<TurnManager>.Instance.PlayTurn(words[1] == "player");
                case "activate":
                    if (words.Length < 2) throw new FormatException("expected: activate SLOT");
                    // Activation is for the player's row only; an empty slot is rejected before
                    // anything runs.
                    return Activate(Slot(board.playerSlots, words[1]).Card ?? throw new FormatException("no card in slot " + words[1]));
                case "deck":
                    if (words.Length < 2) throw new FormatException("expected: deck CARD");
                    return OntoDeck(MakeCard(line.Substring(5)));
                case "item":
                    if (words.Length < 2) throw new FormatException("expected: item NAME");
                    return UseItem(ItemsUtil.GetConsumableByName(words[1]) ?? throw new FormatException("unknown item " + words[1]));
                case "language":
                    if (words.Length < 2 || !Enum.TryParse<Language>(words[1], out var language))
                        throw new FormatException("expected: language " + string.Join("|", Enum.GetNames<Language>()));
                    // Language names are parsed with their exact case, and the error message lists
                    // every accepted name.
                    return SetLanguage(language);
                case "save":
                    return Save();
                case "newrun":
                    // Substring(6) drops "newrun"; a deck title goes before an optional colon.
                    // "newrun D: A, B" uses starter deck D with challenges A and B, "newrun A, B"
                    // uses the default deck, and a bare "newrun" gives no challenges, since
                    // Challenges("") yields an empty list.
                    var deckAndChallenges = line.Substring(6).Split(':', 2);
                    return NewRun(deckAndChallenges.Length > 1 ? StarterDeck(deckAndChallenges[0].Trim()) : null, Challenges(deckAndChallenges[deckAndChallenges.Length - 1]));
                case "battle":
                    // "battle" alone has no region and no boss, "battle boss" starts a boss, and
                    // "battle REGION N" sets up an encounter of difficulty N. The difficulty
                    // matters only when a region is given.
                    var region = words.Length > 1 && words[1] != "boss" ? RegionData.Regions.Find(r => r.name == words[1]) ?? throw new FormatException("unknown region " + words[1]) : null;
                    int difficulty = 0;
                    if (words.Length > 2 && !int.TryParse(words[2], out difficulty)) throw new FormatException("expected: battle [boss|REGION [DIFFICULTY]]");
                    // The current battle is cleaned up and the scene reloaded while the line is
                    // being read, after its arguments pass and before the returned StartBattle
                    // runs.
                    EndBattle();
                    return StartBattle(words.Length > 1 && words[1] == "boss", region, difficulty);
                case "rulebook":
                    return OneFrame();
                case "card":
                    if (words.Length < 3) throw new FormatException("expected: card NAME {KEY=VALUE, ...}");
                    // This changes the card's entry in CardLoader.AllData itself, during Read; the
                    // step that follows only waits a frame.
                    SetProperties(CardLoader.AllData.Find(c => c.name == words[1]) ?? throw new FormatException("unknown card " + words[1]), words[2].Trim().TrimStart('{').TrimEnd('}'));
                    return OneFrame();
                case "slot":
                    if (words.Length < 3) throw new FormatException("expected: slot SLOT NAME");
                    var modification = SlotModificationManager.AllSlotModifications.Find(m => m.Name == words[2]) ?? throw new FormatException("unknown slot modification " + words[2]);
                    // The modification is matched by its registered name, exactly and with case,
                    // and is only ever applied to a slot in the player's row.
                    return Slot(board.playerSlots, words[1]).SetSlotModification(modification.ModificationType);
                case "node":
                    if (words.Length < 2 || !Nodes.TryGetValue(words[1], out var node))
                        throw new FormatException("expected: node " + string.Join("|", Nodes.Keys));
                    // Calling the factory gives each node command a new node data object.
                    return StartNode(node());
                default:
                    throw new FormatException("unknown command " + words[0]);
            }
        }

        /// <summary>The map nodes the host can run, by kind.</summary>
        private static readonly Dictionary<string, Func<SpecialNodeData>> Nodes = new Dictionary<string, Func<SpecialNodeData>>
        {
            ["trader"] = () => new TradePeltsNodeData(),
            ["trapper"] = () => new BuyPeltsNodeData(),
            ["campfire"] = () => new CardStatBoostNodeData(),
            ["woodcarver"] = () => new BuildTotemNodeData(),
            ["items"] = () => new GainConsumablesNodeData(),
            ["bossreward"] = () => new ChooseRareCardNodeData(),
        };

        /// <summary>
        /// Titles are separated by commas, matched without regard to case, and empty entries are
        /// skipped; an unknown title rejects the whole line.
        /// </summary>
        private static List<AscensionChallenge> Challenges(string titles) =>
            titles.Split(',').Select(t => t.Trim()).Where(t => t.Length > 0).Select(t =>
                AscensionChallengesUtil.challengeInfos.FirstOrDefault(c => string.Equals(c.title, t, StringComparison.OrdinalIgnoreCase))?.challengeType
                ?? throw new FormatException("unknown challenge " + t)).ToList();

        /// <summary>What the challenge screen showed for each challenge chosen, until the run is printed.</summary>
        private static readonly List<string> challengeScreen = new List<string>();

        /// <summary>The cards of the starter deck with that title.</summary>
        private static List<string> StarterDeck(string title) =>
            StarterDeckManager.NewDecks.FirstOrDefault(d => string.Equals(d.Info.title, title, StringComparison.OrdinalIgnoreCase))?.CardNames
            ?? throw new FormatException("unknown starter deck " + title);

        /// <summary>A new challenge run as the game starts one: the challenges chosen on the challenge screen, the starter deck chosen (else a plain one), then the run's intro.</summary>
        private static IEnumerator NewRun(List<string> deck, List<AscensionChallenge> challenges)
        {
            // The shown text of each chosen challenge is stored as "Title: Description Footer".
            // TrimEnd removes the trailing space when the footer is empty.
            var screen = new GameObject("ChallengeScreen").AddComponent<ChallengeDisplayerPlus>();
            foreach (var challenge in challenges)
            {
                screen.DisplayChallenge(AscensionChallengesUtil.GetInfo(challenge), true);
                challengeScreen.Add($"{screen.Title}: {screen.Description} {screen.Footer}".TrimEnd());
            }
            // The run is marked as Ascension and given its challenges before NewRun builds it.
            SaveFile.IsAscension = true;
            AscensionSaveData.Data.activeChallenges = challenges;
            // Each card name is resolved by CardLoader.GetCardByName; Bullfrog, Bee and Squirrel
            // are used when no starter deck is named.
            AscensionSaveData.Data.NewRun((deck ?? new List<string> { "Bullfrog", "Bee", "Squirrel" }).Select(CardLoader.GetCardByName).ToList());
            yield return Singleton<RunIntroSequencer>.Instance.RunIntroSequence();
        }

        /// <summary>
        /// Set by StartBattle for a boss battle and set to null for any other battle; PrintBoard
        /// reads it.
        /// </summary>
        private static Part1BossOpponent bossOpponent;

        /// <summary>Whether a battle ended at the last step, until the board is printed.</summary>
        private static bool battleEnded;

        /// <summary>The battle in progress ends (its clean-up), then the next battle's scene loads.</summary>
        private static void EndBattle()
        {
            // The cleanup phase runs fully here, and battleEnded makes the next board printout
            // report the end exactly once.
            Engine.Run(Singleton<TurnManager>.Instance.CleanupPhase());
            battleEnded = true;
            UnityEngine.SceneManagement.SceneManager.LoadScene("Battle");
        }

        /// <summary>A battle's start as the game sets it up: the board, for a map node of a region its encounter, the opening hand, the run's boons, then the opponent's intro (a boss builds its totem).</summary>
        private static IEnumerator StartBattle(bool boss, RegionData region, int difficulty)
        {
            // Cleared so that a battle started after one that ended can run its turns.
            Singleton<TurnManager>.Instance.GameEnded = false;
            yield return Singleton<BoardManager3D>.Instance.Initialize();
            // Only a region battle gets an encounter, built from a battle node at the given
            // difficulty. Without a region, no encounter is set up at this point.
            if (region != null)
            {
                RunState.CurrentMapRegion = region;
                yield return Singleton<TurnManager>.Instance.SetupEncounter(new CardBattleNodeData { difficulty = difficulty });
            }
            yield return CardDrawPiles3D.Instance.DrawOpeningHand();
            yield return Singleton<BoonsHandler>.Instance.ActivatePreCombatBoons();
            // A new boss object is made for every boss battle; any other battle sets the field to
            // null, so the boss line disappears from the board printout.
            bossOpponent = boss ? new GameObject("Boss").AddComponent<Part1BossOpponent>() : null;
            if (bossOpponent != null) yield return bossOpponent.IntroSequence();
        }

        /// <summary>A card onto the bottom of the player's draw pile.</summary>
        private static IEnumerator OntoDeck(CardInfo info)
        {
            CardDrawPiles3D.Instance.Deck.Cards.Add(info);
            yield break;
        }

        /// <summary>The player uses a consumable item: its slot completes the activation.</summary>
        private static IEnumerator UseItem(ConsumableItemData item)
        {
            // The item slot is a temporary object that exists only to complete the activation and
            // is destroyed at once.
            var slot = new GameObject("ItemSlot").AddComponent<ConsumableItemSlot>();
            slot.Item = item;
            slot.CompleteItemActivation();
            UnityEngine.Object.Destroy(slot.gameObject);
            yield break;
        }

        /// <summary>Runs a map node as the map does: through the special node handler.</summary>
        private static IEnumerator StartNode(SpecialNodeData node)
        {
            Singleton<SpecialNodeHandler>.Instance.StartSpecialNodeSequence(node);
            // The player clicks the first of the cards laid out for a click (the boss reward's boons).
            var choices = Resources.FindObjectsOfTypeAll<SelectableCard>().Where(c => c.CursorSelectEnded != null).ToList();
            // All offered names are recorded before the click, so PrintRun shows every choice and
            // not only the one taken.
            rewardOffered.AddRange(choices.Select(c => c.name));
            choices.FirstOrDefault()?.OnCursorSelectEnd();
            yield break;
        }

        /// <summary>What the boss reward offered, until the run is printed.</summary>
        private static readonly List<string> rewardOffered = new List<string>();

        /// <summary>What the trader and the trapper offered and what the player took, then the run's deck and teeth.</summary>
        private void PrintRun()
        {
            // Each collected list is printed and then cleared, so a printout shows only what
            // happened since the previous one.
            foreach (var shown in challengeScreen) output.WriteLine("  challenge screen: " + shown);
            challengeScreen.Clear();
            foreach (var offer in Singleton<TradePeltsSequencer>.Instance.Offers)
                output.WriteLine("  trader offered: " + string.Join(" | ", offer.Select(c => $"{c.DisplayedNameEnglish} {c.Attack}/{c.Health}")));
            Singleton<TradePeltsSequencer>.Instance.Offers.Clear();
            var trapper = Singleton<BuyPeltsSequencer>.Instance;
            if (trapper.PeltsOffered.Count > 0)
            {
                // A pelt's price tag is shown by its texture name, which Pricetag reads.
                output.WriteLine("  trapper offered: " + string.Join(" | ", trapper.PeltsOffered.Select(c => $"{c.Info.name} (price tag {Pricetag(c)})"))
                    + $"; knife {(trapper.KnifeShown ? "offered" : "hidden")}; bought {trapper.Bought?.name ?? "nothing"}");
                trapper.PeltsOffered.Clear();
            }
            var totemBottoms = Singleton<BuildTotemSequencer>.Instance.BottomChoices;
            if (totemBottoms.Count > 0)
                output.WriteLine("  woodcarver offered: " + string.Join(" | ", totemBottoms.Select(a => AbilitiesUtil.GetInfo(a)?.rulebookName ?? a.ToString())));
            totemBottoms.Clear();
            var items = Singleton<GainConsumablesSequencer>.Instance.Offered;
            if (items.Count > 0) output.WriteLine("  items offered: " + string.Join(" | ", items.Select(i => i.name)) + "; pack: " + string.Join(", ", RunState.Run.consumables));
            items.Clear();
            if (rewardOffered.Count > 0) output.WriteLine("  boss reward offered: " + string.Join(" | ", rewardOffered.Select(Localization.Translate)));
            rewardOffered.Clear();
            // The boons line appears only when the deck holds boon ids; each boon's displayed name
            // is translated.
            if (RunState.Run.playerDeck.boonIds.Count > 0)
                output.WriteLine("  boons:    " + string.Join(" | ", RunState.Run.playerDeck.Boons.Select(b => Localization.Translate(b?.displayedName))));
            output.WriteLine("  deck:     " + string.Join(" | ", RunState.Run.playerDeck.Cards.Select(Describe)));
            output.WriteLine($"  teeth: {RunState.Run.currency}");
            PrintDialogue();
        }

        /// <summary>
        /// Looks for a child named "pricetag" and returns the name of its renderer's main texture.
        /// The result is null when no such child or texture exists.
        /// </summary>
        private static string Pricetag(Card card) =>
            card.transform.children.FirstOrDefault(t => t.gameObject.name == "pricetag")?.gameObject.GetComponentInChildren<Renderer>().material.mainTexture?.name;

        /// <summary>As the player: holds the card over the board a frame, clicks the slot, and gives up the choice if the click chose none.</summary>
        private static IEnumerator PlayFromHand(PlayableCard card, CardSlot slot, List<CardSlot> sacrifices)
        {
            var board = Singleton<BoardManager>.Instance;
            // Engine.Start starts the slot selection without waiting for it. The frame that
            // follows lets the hand reach its wait for a slot before the click.
            var playing = Engine.Start(Singleton<PlayerHand>.Instance.SelectSlotForCard(card, sacrifices));
            yield return null;
            board.OnSlotSelected(slot);
            // If the click selected no slot (an invalid choice), the selection is cancelled so
            // that the started routine can finish; it is awaited in every case.
            if (board.LastSelectedSlot == null) board.CancelSlotSelection();
            yield return playing;
        }

        /// <summary>The player clicks each activated sigil of the card (one of the modding library's pays its cost first).</summary>
        private static IEnumerator Activate(PlayableCard card)
        {
            // Base activated sigils run first, then extended ones; each activation is awaited
            // before the next one starts.
            foreach (var sigil in card.GetComponents<ActivatedAbilityBehaviour>())
                yield return sigil.OnActivatedAbility();
            foreach (var sigil in card.GetComponents<ExtendedActivatedAbilityBehaviour>())
                yield return sigil.OnActivatedAbility();
        }

        /// <summary>
        /// Used as the step for commands whose work is done while the line is read, so the game
        /// still advances one frame.
        /// </summary>
        private static IEnumerator OneFrame()
        {
            yield return null;
        }

        /// <summary>The game's language, for every text shown from now on.</summary>
        private static IEnumerator SetLanguage(Language language)
        {
            Localization.CurrentLanguage = language;
            yield break;
        }

        /// <summary>Saves the game as the game does.</summary>
        private static IEnumerator Save()
        {
            SaveManager.SaveToFile(true);
            yield break;
        }

        /// <summary>Puts a card into the opponent's queue for that slot; the opponent plays it at its turn.</summary>
        private static IEnumerator Queue(CardInfo info, CardSlot slot)
        {
            var card = CardSpawner.SpawnPlayableCard(info);
            // The card is only flagged and queued, not placed on the board; PrintBoard shows it
            // under "queue" with its slot index.
            card.OpponentCard = true;
            card.QueuedSlot = slot;
            Singleton<TurnManager>.Instance.Opponent.Queue.Add(card);
            yield break;
        }

        /// <summary>
        /// Text that is not a number, or is out of range, is rejected: on a four-slot row, "4"
        /// throws "no slot 4".
        /// </summary>
        private static CardSlot Slot(List<CardSlot> row, string text) =>
            int.TryParse(text, out int i) && i >= 0 && i < row.Count ? row[i] : throw new FormatException($"no slot {text}");

        /// <summary>CARD [ATTACK/HEALTH] [SIGIL, ...] [{KEY=VALUE, ...}]</summary>
        private static CardInfo MakeCard(string text)
        {
            // Group 1 is the name, groups 2 and 3 the stats, group 4 the sigils (square brackets
            // optional) and group 5 the properties. "Squirrel 2/3 [X, Y] {K=V}" gives Squirrel, 2,
            // 3, "X, Y" and "K=V".
            var m = Regex.Match(text.Trim(), @"^(\S+)(?:\s+(\d+)/(\d+))?\s*\[?([^\[\]{}]*)\]?\s*(?:\{(.*)\})?$");
            if (!m.Success) throw new FormatException("cannot read card " + text);
            var info = CardLoader.GetCardByName(m.Groups[1].Value) ?? throw new FormatException("unknown card " + m.Groups[1].Value);
            if (m.Groups[2].Success)
            {
                info.baseAttack = int.Parse(m.Groups[2].Value);
                info.baseHealth = int.Parse(m.Groups[3].Value);
            }
            foreach (var name in m.Groups[4].Value.Split(',').Select(s => s.Trim()).Where(s => s.Length > 0))
            {
                // Stat icons are checked first, by rulebook name and without regard to case. Each
                // match sets the card's special stat icon, so the last one named wins, and adds
                // that icon's special ability.
                var icon = StatIconManager.AllStatIcons.FirstOrDefault(i => string.Equals(i.Info.rulebookName, name, StringComparison.OrdinalIgnoreCase));
                if (icon != null)
                {
                    info.specialStatIcon = icon.Id;
                    info.specialAbilities.Add(icon.AbilityId);
                    continue;
                }
                // Any name that is not a stat icon must be a sigil's rulebook name; otherwise the
                // whole card is rejected.
                var ability = AbilitiesUtil.AllData.FirstOrDefault(a => string.Equals(a.rulebookName, name, StringComparison.OrdinalIgnoreCase))
                    ?? throw new FormatException("unknown sigil " + name);
                info.abilities.Add(ability.ability);
            }
            SetProperties(info, m.Groups[5].Value);
            return info;
        }

        /// <summary>KEY=VALUE, ... as the card's extended properties (a value may be a list: A, B).</summary>
        private static void SetProperties(CardInfo info, string pairs)
        {
            // The split happens only at commas followed by a key: "K=A, B, L=C" gives "K=A, B" and
            // " L=C". Each part is then split at its first "=", and parts without "=" are dropped.
            foreach (var pair in Regex.Split(pairs, @",(?=[^,]*=)").Where(p => p.Contains('=')))
                info.SetExtendedProperty(pair.Split('=', 2)[0].Trim(), pair.Split('=', 2)[1].Trim());
        }

        /// <summary>Every registered sigil's and stat icon's rulebook entry, in the game's language, as the rulebook shows them.</summary>
        private void PrintRulebook()
        {
            // Only abilities added through AbilityManager with the Part 1 rulebook category are
            // listed, which includes the rulebook-only entries registered without a behaviour.
            foreach (var sigil in AbilityManager.NewAbilities.Select(a => a.Info).Where(i => i.metaCategories.Contains(AbilityMetaCategory.Part1Rulebook)))
                output.WriteLine($"  {Name(sigil.ability)}: {Localization.Translate(Plugins.Description(sigil))}");
            foreach (var icon in StatIconManager.AllStatIcons.Select(i => i.Info).Where(i => i.metaCategories.Contains(AbilityMetaCategory.Part1Rulebook)))
                output.WriteLine($"  {Localization.Translate(icon.rulebookName)}: {Localization.Translate(icon.rulebookDescription)}");
        }

        private void PrintBoard()
        {
            // The flag set by EndBattle is reported once and then reset.
            if (battleEnded) output.WriteLine("  the battle in progress ended");
            battleEnded = false;
            var board = Singleton<BoardManager>.Instance;
            var queue = Singleton<TurnManager>.Instance.Opponent.Queue;
            if (queue.Count > 0)
                output.WriteLine("  queue:    " + string.Join(" | ", queue.Select(c => $"{c.QueuedSlot?.Index}: {Describe(c)}")));
            output.WriteLine("  opponent: " + string.Join(" | ", board.opponentSlots.Select(s => Describe(s.Card))));
            output.WriteLine("  player:   " + string.Join(" | ", board.playerSlots.Select(s => Describe(s.Card) + SlotModification(s))));
            var foe = Singleton<TurnManager>.Instance.Opponent;
            // The encounter line appears only when the opponent has a blueprint. It shows the
            // difficulty range, each planned turn's cards and whether surrender can be offered.
            if (foe.Blueprint != null)
                output.WriteLine($"  encounter: {foe.Blueprint.name} ({foe.Blueprint.minDifficulty}-{foe.Blueprint.maxDifficulty}); to come: "
                    + string.Join(" | ", foe.TurnPlan.Select(t => string.Join(", ", t.Select(c => c.name)))) + $"; offers surrender: {(foe.CanOfferSurrender() ? "yes" : "no")}");
            if (bossOpponent != null && bossOpponent.Totem != null)
                output.WriteLine($"  boss: totem bottom {Name(bossOpponent.Totem.bottom.effectParams.ability)}; grizzly phase {(bossOpponent.GrizzlyPhase ? "yes" : "no")}");
            // Only cards whose render info carries a portrait are listed, each with that
            // portrait's name.
            var portraits = board.CardsOnBoard.Where(c => c.RenderInfo.portrait != null).Select(c => $"{c.Info.name} {c.RenderInfo.portrait.name}").ToList();
            if (portraits.Count > 0) output.WriteLine("  portraits: " + string.Join(" | ", portraits));
            output.WriteLine("  hand:     " + string.Join(" | ", Singleton<PlayerHand>.Instance.CardsInHand.Select(c => Describe(c) + Cost(c))));
            if (RunState.Run.consumables.Count > 0)
                output.WriteLine("  items:    " + string.Join(" | ", RunState.Run.consumables));
            var life = Singleton<LifeManager>.Instance;
            // Scale damage is shown as the damage each side has taken.
            output.WriteLine($"  bones: {Singleton<ResourcesManager>.Instance.PlayerBones}; scales: player took {life.PlayerDamage}, opponent took {life.OpponentDamage}");
            if (RunState.Run.currency > 0) output.WriteLine($"  teeth: {RunState.Run.currency}");
            PrintDialogue();
        }

        private void PrintDialogue()
        {
            // Shown dialogue lines and challenge activations are drained, so each one is printed
            // only once.
            var text = Singleton<TextDisplayer>.Instance;
            foreach (var line in text.LinesShown) output.WriteLine("  dialogue: " + line);
            text.LinesShown.Clear();
            foreach (var title in ChallengeActivationUI.Shown) output.WriteLine("  challenge shown: " + title);
            ChallengeActivationUI.Shown.Clear();
        }

        /// <summary>
        /// When no registered modification matches the slot's type, the result is empty, so plain
        /// slots add nothing to the player row.
        /// </summary>
        private static string SlotModification(CardSlot slot)
        {
            var type = slot.GetSlotModification();
            var info = SlotModificationManager.AllSlotModifications.FirstOrDefault(m => m.ModificationType == type);
            return info == null ? "" : $" ({Localization.Translate(info.Name)})";
        }

        /// <summary>
        /// When an ability has no info, its enum name is used instead.
        /// </summary>
        private static string Name(Ability ability) => Localization.Translate(AbilitiesUtil.GetInfo(ability)?.rulebookName ?? ability.ToString());

        private static string Describe(CardInfo card)
        {
            // Used for the deck and the run's cards; Distinct prints each sigil once even if the
            // card lists it twice.
            var sigils = card.Abilities.Distinct().Select(Name).ToList();
            return $"{card.DisplayedNameLocalized} {card.Attack}/{card.Health}" + (sigils.Count > 0 ? " [" + string.Join(", ", sigils) + "]" : "");
        }

        /// <summary>What playing the card costs, where it costs anything.</summary>
        private static string Cost(PlayableCard card)
        {
            // Blood is listed before bones, and a zero cost is left out, so a free card shows no
            // cost at all.
            var costs = new[] { (card.BloodCost(), "blood"), (card.Info.BonesCost, "bones") }.Where(c => c.Item1 > 0).Select(c => $"{c.Item1} {c.Item2}").ToList();
            return costs.Count > 0 ? " (cost " + string.Join(", ", costs) + ")" : "";
        }

        private static string Describe(PlayableCard card)
        {
            if (card == null) return "-";
            // Both the card's own abilities and every Ability value are tested with HasAbility, so
            // sigils that the card has from any source appear, while hidden ones do not. An
            // overridden icon adds its texture name.
            var sigils = card.GetAbilities().Concat(Enum.GetValues<Ability>()).Distinct().Where(a => card.HasAbility(a) && !card.Status.hiddenAbilities.Contains(a))
                .Select(a => Name(a) + (card.RenderInfo.overriddenAbilityIcons.GetValueOrDefault(a) is Texture icon ? $" ({icon.name})" : "")).ToList();
            // In English the board names each card as a battle file does; in another language, as the game shows it.
            var name = Localization.CurrentLanguage == Language.English ? card.Info.name : card.Info.DisplayedNameLocalized;
            // Markers follow the sigils: the background override's texture name, face down, and
            // incorporeal when an IncorporalState component is present.
            return $"{name} {card.Attack}/{card.Health}" + (sigils.Count > 0 ? " [" + string.Join(", ", sigils) + "]" : "")
                + (card.RenderInfo.baseTextureOverride != null ? $" (background {card.RenderInfo.baseTextureOverride.name})" : "")
                + (card.FaceDown ? " (face down)" : "") + (card.GetComponent("IncorporalState") != null ? " (incorporeal)" : "");
        }
    }
}
