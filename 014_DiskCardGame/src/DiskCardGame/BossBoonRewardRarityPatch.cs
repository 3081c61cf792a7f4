/*
 * A Harmony prefix on SpecialNodeHandler.StartSpecialNodeSequence takes over rare-card choice
 * nodes and runs a GALROVIARareCardChoicesSequencer in place of the game's sequencer. On first use
 * it adds the custom sequencer to the same GameObject as the original and copies instance fields
 * across both class hierarchies by reflection. It then resets basePosition to the object's current
 * position. The original is stopped and disabled, the custom coroutine is started on the handler,
 * and the game's method is skipped. The partial class adds the rare-choice fields, an examine
 * position above the box, weighted boon selection driven by the save's random seed, and cleanup
 * helpers for selectable cards and the deck pile.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using DiskCardGame;
using HarmonyLib;
using UnityEngine;
using GALROVIA.Boons;
using PritaTor;

namespace DiskCardGame
{
    /// <summary>
    /// Replaces the sequence for ChooseRareCardNodeData with GALROVIARareCardChoicesSequencer. Every
    /// other node type runs the game's code unchanged.
    /// </summary>
    [HarmonyPatch(typeof(SpecialNodeHandler), nameof(SpecialNodeHandler.StartSpecialNodeSequence))]
    public static class BossBoonRewardPatch
    {
        /// <summary>
        /// Looked up once, when the class is first used. If the handler has no field by this name
        /// it stays null, and the prefix hands every node back to the game.
        /// </summary>
        private static readonly FieldInfo rareCardChoiceSequencerField =
            AccessTools.Field(typeof(SpecialNodeHandler), "rareCardChoiceSequencer");

        /// <summary>
        /// Returning true lets the original StartSpecialNodeSequence run, and returning false skips
        /// it. Only a ChooseRareCardNodeData whose handler holds a live original sequencer is taken
        /// over.
        /// </summary>
        static bool Prefix(SpecialNodeHandler __instance, SpecialNodeData nodeData)
        {
            if (__instance == null || nodeData == null)
                return true;

            bool isBossBoonChoice = nodeData is ChooseRareCardNodeData;
            if (!isBossBoonChoice)
                return true;

            if (rareCardChoiceSequencerField == null)
                return true;

            // The `as` cast yields null when the stored value is not a MonoBehaviour, and the null
            // check below then falls through to the game's code.
            MonoBehaviour originalSequencer =
                rareCardChoiceSequencerField.GetValue(__instance) as MonoBehaviour;

            if (originalSequencer == null)
                return true;

            // A sequencer added on an earlier visit is found and reused, so fields are copied only
            // once per GameObject.
            GALROVIARareCardChoicesSequencer customSequencer =
                originalSequencer.gameObject.GetComponent<GALROVIARareCardChoicesSequencer>();

            if (customSequencer == null)
            {
                // This preserves serialized references.
                customSequencer = originalSequencer.gameObject.AddComponent<GALROVIARareCardChoicesSequencer>();
                // Only a freshly added component is filled. A reused one keeps the values it
                // received on that first copy.
                CopyFields(originalSequencer, customSequencer);
            }

            // Both steps leave the custom sequencer as the only component driving this choice.
            originalSequencer.StopAllCoroutines();
            originalSequencer.enabled = false;
            customSequencer.enabled = true;

            // The coroutine is started on the handler rather than on the sequencer component.
            __instance.StartCoroutine(customSequencer.ChooseRareCard());
            return false;
        }

        // NOTE: I want to share as much as possible between both sequencers and keep this mod as minimal changes
        // as possible. However I can't reuse the class or its methods because they are private.
        // This is how I could reliably copy the fields
        private static void CopyFields(Component source, Component target)
        {
            // Walks from the source's runtime type up to, but not including, Unity's base classes,
            // so engine fields are never copied. Using DeclaredOnly at each level and moving to
            // BaseType reaches the private fields of every ancestor, which a single GetFields call
            // would miss.
            Type currentType = source.GetType();

            while (currentType != null &&
                   currentType != typeof(MonoBehaviour) &&
                   currentType != typeof(Behaviour) &&
                   currentType != typeof(Component) &&
                   currentType != typeof(UnityEngine.Object))
            {
                FieldInfo[] fields = currentType.GetFields(
                    BindingFlags.Instance |
                    BindingFlags.Public |
                    BindingFlags.NonPublic |
                    BindingFlags.DeclaredOnly);

                foreach (FieldInfo field in fields)
                {
                    // Avoid static + readonly fields.
                    if (field.IsStatic || field.IsInitOnly)
                    {
                        continue;
                    }

                    // The name lookup also walks the target's hierarchy. A field the target
                    // inherits from a base class therefore matches a source field of the same
                    // name.
                    FieldInfo targetField = FindField(target.GetType(), field.Name);
                    if (targetField == null || targetField.IsStatic || targetField.IsInitOnly)
                    {
                        // Static or readonly target fields are skipped, as the source side is
                        // above.
                        continue;
                    }

                    // Can't copy because the field types don't match.
                    if (!targetField.FieldType.IsAssignableFrom(field.FieldType))
                    {
                        continue;
                    }

                    try
                    {
                        // An exception from GetValue or SetValue is swallowed, so one failing
                        // field does not stop the remaining fields from being copied.
                        targetField.SetValue(target, field.GetValue(source));
                    }
                    catch
                    {
                    }
                }

                // Moves up one level. The loop ends at the Unity bases, or when BaseType is null.
                currentType = currentType.BaseType;
            }

            // Runs after the copy, so any basePosition value taken from the source is overwritten.
            FieldInfo basePositionField = AccessTools.Field(
                typeof(CardSingleChoicesSequencer),
                "basePosition"
            );

            if (basePositionField != null)
            {
                try
                {
                    // Source and target share one GameObject, so this is the position of the same
                    // transform the original sequencer uses.
                    basePositionField.SetValue(target, target.transform.position);
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Uses the same stop rule as CopyFields. The most derived declaration wins, so a derived
        /// field hides a same-named base field. Returns null when no type below the Unity bases
        /// declares the name.
        /// </summary>
        private static FieldInfo FindField(Type type, string fieldName)
        {
            while (type != null &&
                   type != typeof(MonoBehaviour) &&
                   type != typeof(Behaviour) &&
                   type != typeof(Component) &&
                   type != typeof(UnityEngine.Object))
            {
                FieldInfo field = type.GetField(
                    fieldName,
                    BindingFlags.Instance |
                    BindingFlags.Public |
                    BindingFlags.NonPublic |
                    BindingFlags.DeclaredOnly);

                if (field != null)
                {
                    return field;
                }

                type = type.BaseType;
            }

            return null;
        }
    }

    public partial class GALROVIARareCardChoicesSequencer : CardSingleChoicesSequencer
    {
        /// <summary>
        /// Like every field of this class, these are filled by CopyFields whenever the original
        /// sequencer has fields with matching names and assignable types.
        /// </summary>
        [Header("Rare Cards")]
        [SerializeField]
        private Part1RareChoiceGenerator rareChoiceGenerator;
        [SerializeField]
        private Transform box;

        /// <summary>
        /// Cards are examined at a fixed height of 6.5, over the box's x and z. This relies on box
        /// having been set.
        /// </summary>
        protected override Vector3 CardExaminePosition
        {
            get
            {
                return new Vector3(box.transform.position.x, 6.5f, box.transform.position.z);
            }
        }

        /// <summary>
        /// True only when ascension save data exists and the boon-box challenge is active.
        /// </summary>
        private bool IsBoonBoxChallengeActive()
        {
            return AscensionSaveData.Data != null &&
                   AscensionSaveData.Data.ChallengeIsActive(ChallengeRegistry.BoonBoxChallengeType);
        }

        /// <summary>
        /// Destroys the GameObject of each non-null card, then empties the list so later code never
        /// sees destroyed references.
        /// </summary>
        private void ForceCleanupSelectableCards()
        {
            if (selectableCards == null)
                return;

            foreach (SelectableCard card in selectableCards)
            {
                if (card != null)
                    UnityEngine.Object.Destroy(card.gameObject);
            }

            selectableCards.Clear();
        }

        // This is to prevent a crash when the boon cards are less than the required amount.
        // Picks up to count distinct boons by weight and stops early when the pool runs out.
        private List<BoonData> SelectWeightedBoons(
            List<BoonData> availableBoons,
            int count
        )
        {
            // Works on a copy, so the caller's list is never changed. Removing each pick from the
            // copy keeps the results distinct.
            List<BoonData> remainingBoons =
                new List<BoonData>(availableBoons);

            List<BoonData> selectedBoons =
                new List<BoonData>();

            // If the save file has no randomSeed field, this throws MissingFieldException before
            // any boon is picked.
            FieldInfo seedField =
                AccessTools.Field(
                    typeof(SaveFile),
                    "randomSeed"
                );

            if (seedField == null)
            {
                throw new MissingFieldException(
                    typeof(SaveFile).FullName,
                    "randomSeed"
                );
            }

            // Ends after count picks, when the pool is empty, or when no remaining boon has a
            // positive weight. The result can therefore be shorter than count.
            while (
                selectedBoons.Count < count &&
                remainingBoons.Count > 0
            )
            {
                // Recomputed every round because the previous pick was removed. Example: Grave
                // 100, Gnome 75 and Oak 40 total 215; once Grave is picked the total drops to 115.
                int totalWeight = 0;

                foreach (BoonData boon in remainingBoons)
                {
                    int weight =
                        GalroViaBoons.GetWeight(boon.type);

                    if (weight > 0)
                        totalWeight += weight;
                }

                if (totalWeight <= 0)
                {
                    break;
                }

                // Each pick seeds a new Random from the current save seed and writes seed + 1
                // back. The same save state therefore reproduces the same picks, and each pick
                // moves the run's seed forward by one.
                int seed =
                    SaveManager
                        .SaveFile
                        .GetCurrentRandomSeed();

                System.Random random =
                    new System.Random(seed);

                int roll =
                    random.Next(totalWeight);

                seedField.SetValue(
                    SaveManager.SaveFile,
                    seed + 1
                );

                // Cumulative walk over the weights. With Grave 100, Gnome 75 and Oak 40, a roll of
                // 0–99 gives Grave, 100–174 gives Gnome and 175–214 gives Oak; for example, a roll
                // of 150 passes 100, then stops at 175 on Gnome.
                int current = 0;
                BoonData selectedBoon = null;

                foreach (BoonData boon in remainingBoons)
                {
                    int weight =
                        GalroViaBoons.GetWeight(boon.type);

                    if (weight <= 0)
                        continue;

                    current += weight;

                    if (roll < current)
                    {
                        selectedBoon = boon;
                        break;
                    }
                }

                if (selectedBoon == null)
                {
                    // Break when not able to calculate card based on weight
                    break;
                }

                selectedBoons.Add(selectedBoon);
                remainingBoons.Remove(selectedBoon);
            }

            return selectedBoons;
        }

        /// <summary>
        /// Quietly returns if the pile, its private cards field or the list is missing.
        /// </summary>
        private void SafeDestroyDeckPileCards()
        {
            if (deckPile == null)
                return;

            FieldInfo cardsField =
                AccessTools.Field(
                    typeof(CardPile),
                    "cards"
                );

            if (cardsField == null)
                return;

            List<Transform> cards =
                cardsField.GetValue(deckPile)
                as List<Transform>;

            if (cards == null)
                return;

            // Unity's overloaded == also matches destroyed transforms, so only live entries reach
            // DestroyCardsImmediate.
            cards.RemoveAll(card => card == null);

            deckPile.DestroyCardsImmediate();
        }
    }
}
