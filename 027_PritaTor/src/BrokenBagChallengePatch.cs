/*
 * Harmony patches that change how consumable items are offered and bought while the Broken Bag
 * challenge is active. BrokenBackpackPatch swaps the backpack reward coroutine for one that first
 * shows the challenge's activation and dialogue, then runs one of the sequencer's private item
 * sequences through reflection. BrokenBagPatch has no patch attribute and takes effect only when
 * Apply is called with a Harmony instance. Its prefixes drop four named items from reward choices
 * and random picks, its transpiler hides and disables the hunter's knife in BuyPelts, and its last
 * prefix cancels a knife purchase. Each patch checks IsBrokenBagActive at run time and lets the
 * game's own code run when the challenge is off.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Reflection.Emit;
using DiskCardGame;
using HarmonyLib;
using UnityEngine;

namespace PritaTor
{
    /// <summary>
    /// Patched through its attribute, so this takes effect wherever attribute patching is run for
    /// the assembly.
    /// </summary>
    [HarmonyPatch(typeof(GainConsumablesSequencer), nameof(GainConsumablesSequencer.ReplenishConsumables))]
    public static class BrokenBackpackPatch
    {
        /// <summary>
        /// Returning false skips the game's ReplenishConsumables, and the coroutine put in __result
        /// runs in its place; any missing registry entry, missing save data or inactive challenge
        /// returns true so the original runs unchanged.
        /// </summary>
        [HarmonyPrefix]
        public static bool Prefix(GainConsumablesSequencer __instance, GainConsumablesNodeData nodeData, ref IEnumerator __result)
        {
            if (ChallengeRegistry.BrokenBagChallenge == null || AscensionSaveData.Data == null ||
                !AscensionSaveData.Data.ChallengeIsActive(ChallengeRegistry.BrokenBagChallengeType))
            {
                return true;
            }

            __result = ReplenishConsumablesWithDialogue(__instance, nodeData);
            return false;
        }

        /// <summary>
        /// Order matters here: camera and lights are set up and the backpack is shown before the
        /// dialogue, and the item sequence only starts after the dialogue coroutine has finished.
        /// </summary>
        private static IEnumerator ReplenishConsumablesWithDialogue(GainConsumablesSequencer instance, GainConsumablesNodeData nodeData)
        {
            Singleton<ViewManager>.Instance.SwitchToView(View.Backpack, false, true);
            yield return new WaitForEndOfFrame();
            Singleton<ExplorableAreaManager>.Instance.SetHandLightRange(17f, 0.25f);
            Singleton<ExplorableAreaManager>.Instance.SetHangingLightRange(7f, 0.25f);

            GameObject backpack = GetBackpack(instance);
            if (backpack != null)
            {
                backpack.SetActive(true);
            }

            yield return new WaitForSeconds(0.25f);

            // The wait is skipped when there is no GameFlowManager, so in that case the dialogue
            // can begin during a transition.
            if (Singleton<GameFlowManager>.Instance != null)
            {
                // Polled every frame, so the activation display and dialogue start only once the
                // scene transition has ended.
                yield return new WaitUntil(() => !Singleton<GameFlowManager>.Instance.Transitioning);
            }

            ChallengeActivationUI.TryShowActivation(ChallengeRegistry.BrokenBagChallengeType);
            yield return ChallengeDialogueManager.ShowFirstTime(
                "Broken Bag",
                "Not much for you to choose from this time."
            );

            // With the bag full, only the full-bag sequence runs; otherwise the tutorial runs
            // once, until ConsumableItems is marked learned, and every later visit runs the
            // regular choice sequence with this node's data.
            if (RunState.Run.consumables.Count == RunState.Run.MaxConsumables)
            {
                yield return InvokeCoroutine(FullConsumablesSequenceMethod, instance);
            }
            else if (!ProgressionData.LearnedMechanic(MechanicsConcept.ConsumableItems))
            {
                yield return InvokeCoroutine(TutorialGainConsumablesMethod, instance);
                ProgressionData.SetMechanicLearned(MechanicsConcept.ConsumableItems);
            }
            else
            {
                yield return InvokeCoroutine(RegularGainConsumablesMethod, instance, nodeData);
                ProgressionData.SetMechanicLearned(MechanicsConcept.ItemSelectionRefresh);
            }

            // The same 0.25 second duration is used here as when the ranges were set, so the
            // lights fade back over the same time.
            Singleton<ExplorableAreaManager>.Instance.ResetHandLightRange(0.25f);
            Singleton<ExplorableAreaManager>.Instance.ResetHangingLightRange(0.25f);

            if (backpack != null)
            {
                Animator animator = backpack.GetComponentInChildren<Animator>();
                if (animator != null)
                {
                    animator.SetTrigger("exit");
                }
                // The backpack is deactivated 0.25 seconds later, not at once, leaving time for
                // the exit trigger to play on it.
                CustomCoroutine.WaitThenExecute(0.25f, () => backpack.SetActive(false), false);
            }

            if (Singleton<GameFlowManager>.Instance != null)
            {
                // Ends the node by returning to the map; without a GameFlowManager the coroutine
                // just ends and no transition happens.
                Singleton<GameFlowManager>.Instance.TransitionToGameState(GameState.Map, null);
            }
        }

        /// <summary>
        /// Reads the sequencer's private "backpack" field; null comes back when the instance or the
        /// field is missing or the value is not a GameObject, and the caller then skips both
        /// showing and hiding it.
        /// </summary>
        private static GameObject GetBackpack(GainConsumablesSequencer instance)
        {
            if (instance == null || BackpackField == null)
            {
                return null;
            }

            return BackpackField.GetValue(instance) as GameObject;
        }

        /// <summary>
        /// Steps the private coroutine by hand and passes each yielded value on, so waits inside it
        /// still pause this outer coroutine; a missing method or a result that is not an
        /// IEnumerator yields nothing and that branch ends at once.
        /// </summary>
        private static IEnumerator InvokeCoroutine(MethodInfo method, object instance, params object[] parameters)
        {
            if (method == null)
            {
                yield break;
            }

            object result = method.Invoke(instance, parameters);
            if (!(result is IEnumerator sequence))
            {
                yield break;
            }

            while (sequence.MoveNext())
            {
                yield return sequence.Current;
            }
        }

        /// <summary>
        /// Looked up once when the class is first used; a name that does not exist leaves the field
        /// null, which GetBackpack and InvokeCoroutine treat as nothing to do.
        /// </summary>
        private static readonly FieldInfo BackpackField = AccessTools.Field(typeof(GainConsumablesSequencer), "backpack");
        private static readonly MethodInfo FullConsumablesSequenceMethod = AccessTools.Method(typeof(GainConsumablesSequencer), "FullConsumablesSequence");
        private static readonly MethodInfo TutorialGainConsumablesMethod = AccessTools.Method(typeof(GainConsumablesSequencer), "TutorialGainConsumables");
        private static readonly MethodInfo RegularGainConsumablesMethod = AccessTools.Method(typeof(GainConsumablesSequencer), "RegularGainConsumables");
    }

    public static class BrokenBagPatch
    {
        /// <summary>
        /// Names are matched exactly and case-sensitively against ConsumableItemData.name by
        /// IsForbidden.
        /// </summary>
        private static readonly HashSet<string> ForbiddenConsumables = new HashSet<string>
        {
            "Hourglass",
            "Scissors",
            "CuckooClock",
            "PocketWatch"
        };

        /// <summary>
        /// Each target is looked up and patched on its own, so a missing method only logs an error
        /// and the remaining patches are still applied.
        /// </summary>
        public static void Apply(Harmony harmony)
        {
            MethodInfo generateItemChoices = AccessTools.Method(
                typeof(GainConsumablesSequencer),
                "GenerateItemChoices"
            );

            if (generateItemChoices == null)
            {
                Plugin.Log.LogError("[GalroVia Challenge] Could not find GainConsumablesSequencer.GenerateItemChoices.");
            }
            else
            {
                harmony.Patch(
                    generateItemChoices,
                    prefix: new HarmonyMethod(
                        typeof(BrokenBagPatch),
                        nameof(GenerateItemChoices_Prefix)
                    )
                );
            }

            MethodInfo randomUnlockedConsumable = AccessTools.Method(
                typeof(ItemsUtil),
                "GetRandomUnlockedConsumable"
            );

            if (randomUnlockedConsumable == null)
            {
                Plugin.Log.LogError("[GalroVia Challenge] Could not find ItemsUtil.GetRandomUnlockedConsumable.");
            }
            else
            {
                harmony.Patch(
                    randomUnlockedConsumable,
                    prefix: new HarmonyMethod(
                        typeof(BrokenBagPatch),
                        nameof(GetRandomUnlockedConsumable_Prefix)
                    )
                );
            }

            PatchBuyPeltsStateMachine(harmony);

            MethodInfo onPurchaseKnifePressed = AccessTools.Method(
                typeof(BuyPeltsSequencer),
                "OnPurchaseKnifePressed"
            );

            if (onPurchaseKnifePressed == null)
            {
                Plugin.Log.LogError("[GalroVia Challenge] Could not find BuyPeltsSequencer.OnPurchaseKnifePressed.");
            }
            else
            {
                harmony.Patch(
                    onPurchaseKnifePressed,
                    prefix: new HarmonyMethod(
                        typeof(BrokenBagPatch),
                        nameof(OnPurchaseKnifePressed_Prefix)
                    )
                );
            }
        }

        // 1. Direct reward generation:
        //    ItemsUtil.GetUnlockedConsumablesForRegion().
        private static bool GenerateItemChoices_Prefix(
            GainConsumablesNodeData nodeData,
            int randomSeed,
            ref List<ConsumableItemData> __result
        )
        {
            // With the challenge off, returning true leaves reward generation to the game.
            if (!IsBrokenBagActive())
            {
                return true;
            }

            // The entries are copied into a new list, so RemoveAll and Remove below change only
            // this working pool.
            List<ConsumableItemData> available = new List<ConsumableItemData>(
                ItemsUtil.GetUnlockedConsumablesForRegion(RunState.CurrentMapRegion)
            );
            available.RemoveAll(item => item == null || IsForbidden(item.name));

            List<ConsumableItemData> result = new List<ConsumableItemData>();
            // Under these story conditions the dagger takes the first of the three slots before
            // any random pick.
            if (StoryEventsData.EventCompleted(StoryEvent.TutorialRunCheckpoint)
                && !StoryEventsData.EventCompleted(StoryEvent.MermarseRescue)
                && (RunState.Run.eyeState == EyeballState.Dormant || RunState.Run.eyeState == EyeballState.Stirring)
                && !RunState.Run.consumables.Contains("SpecialDagger"))
            {
                result.Add(ItemsUtil.GetConsumableByName("SpecialDagger"));
            }

            // Always ends with exactly three entries; once the pool is empty, every remaining slot
            // gets a SquirrelBottle, so a pool with one allowed item gives that item plus two
            // bottles.
            while (result.Count < 3)
            {
                if (available.Count == 0)
                {
                    ConsumableItemData squirrelBottle = ItemsUtil.GetConsumableByName("SquirrelBottle");
                    result.Add(squirrelBottle);
                    continue;
                }

                // The seed is rebuilt from randomSeed on every pass, so only changes to randomSeed
                // carry over; for example randomSeed 50 with 2 owned consumables gives seed 2050
                // for the power roll and 2051 for the index.
                int currentConsumablesSeedOffset = (RunState.Run != null) ? (RunState.Run.consumables.Count * 1000) : 0;
                int seed = randomSeed + currentConsumablesSeedOffset;
                int powerLevelRoll = SeededRandom.Range(1, 6, seed++);

                // Only items at or below the rolled power level can be picked this pass.
                List<ConsumableItemData> valid = available.FindAll(x =>
                    x != null
                    && x.powerLevel <= powerLevelRoll
                    && !IsForbidden(x.name)
                );

                // No item fits the roll, so randomSeed is raised by one and the next pass rolls
                // again with a different seed.
                if (valid.Count == 0)
                {
                    randomSeed++;
                    continue;
                }

                int chosenIndex = SeededRandom.Range(0, valid.Count, seed++);
                ConsumableItemData chosen = valid[chosenIndex];

                // Taking the pick out of the pool keeps the same item from filling two slots.
                available.Remove(chosen);

                if (chosen != null)
                {
                    result.Add(chosen);
                }

                // Moves the seed on by two, matching the two seeds this pass used, so the next
                // slot does not repeat the same rolls.
                randomSeed += 2;
            }

            // Outside Ascension, under these story conditions, the middle slot is replaced with
            // GooBottle; the loop above guarantees index 1 exists.
            if (RunState.Run.regionTier > 0
                && StoryEventsData.EventCompleted(StoryEvent.FactoryRescue)
                && !StoryEventsData.EventCompleted(StoryEvent.TutorialRunCompleted)
                && !RunState.Run.consumables.Contains("GooBottle")
                && RunState.Run.consumables.Count == 2
                && !SaveFile.IsAscension)
            {
                result[1] = ItemsUtil.GetConsumableByName("GooBottle");
            }

            // Final safety net.
            for (int i = 0; i < result.Count; i++)
            {
                // Null entries are left alone; only named forbidden items are logged and replaced.
                ConsumableItemData item = result[i];
                if (item == null)
                {
                    continue;
                }

                if (!IsForbidden(item.name))
                {
                    continue;
                }

                Plugin.Log.LogError("[GalroVia Challenge] Forbidden consumable reached bag result: " + item.name);

                // Each slot gets its own seed, randomSeed plus its index; if no replacement comes
                // back, the forbidden item stays in the result.
                ConsumableItemData replacement = GetReplacementConsumable(randomSeed + i);
                if (replacement != null)
                {
                    result[i] = replacement;
                }
            }

            // The game's generator is skipped and uses this list as its result.
            __result = result;
            return false;
        }

        // 2. Random item selection:
        //    ItemsUtil.GetRandomUnlockedConsumable(randomSeed).
        private static bool GetRandomUnlockedConsumable_Prefix(
            int randomSeed,
            ref ConsumableItemData __result
        )
        {
            // With the challenge off, the game's own random pick runs.
            if (!IsBrokenBagActive())
            {
                return true;
            }

            // Unlike reward generation, this pool covers all unlocked consumables regardless of
            // the map region.
            List<ConsumableItemData> available = new List<ConsumableItemData>(
                ItemsUtil.GetUnlockedConsumables()
            );

            available.RemoveAll(item =>
                item == null
                || item.notRandomlyGiven
                || IsForbidden(item.name)
            );

            // With nothing left to pick, SquirrelBottle is returned; if that lookup gives null,
            // the game's original method runs instead.
            if (available.Count == 0)
            {
                ConsumableItemData squirrelBottle = ItemsUtil.GetConsumableByName("SquirrelBottle");

                if (squirrelBottle != null)
                {
                    ChallengeActivationUI.TryShowActivation(ChallengeRegistry.BrokenBagChallengeType);
                    __result = squirrelBottle;
                    return false;
                }

                // If SquirrelBottle itself is restricted somehow, let the game decide.
                return true;
            }

            // The seed passed in picks one index, e.g. with 5 allowed items an index from
            // SeededRandom.Range(0, 5, randomSeed).
            int index = SeededRandom.Range(0, available.Count, randomSeed);
            ConsumableItemData selected = available[index];

            ChallengeActivationUI.TryShowActivation(ChallengeRegistry.BrokenBagChallengeType);
            __result = selected;
            return false;
        }

        /// <summary>
        /// Used by the final check in GenerateItemChoices_Prefix; it draws from the region's pool
        /// without notRandomlyGiven and forbidden items, falling back to SquirrelBottle when that
        /// pool is empty.
        /// </summary>
        private static ConsumableItemData GetReplacementConsumable(int randomSeed)
        {
            List<ConsumableItemData> available = new List<ConsumableItemData>(
                ItemsUtil.GetUnlockedConsumablesForRegion(RunState.CurrentMapRegion)
            );

            available.RemoveAll(item =>
                item == null
                || item.notRandomlyGiven
                || IsForbidden(item.name)
            );

            if (available.Count == 0)
            {
                return ItemsUtil.GetConsumableByName("SquirrelBottle");
            }

            int index = SeededRandom.Range(0, available.Count, randomSeed);
            return available[index];
        }

        /// <summary>
        /// A null or empty name is never forbidden.
        /// </summary>
        private static bool IsForbidden(string itemName)
        {
            return !string.IsNullOrEmpty(itemName)
                && ForbiddenConsumables.Contains(itemName);
        }

        /// <summary>
        /// Missing save data counts as inactive, so every patch falls back to the game's behaviour.
        /// </summary>
        private static bool IsBrokenBagActive()
        {
            if (AscensionSaveData.Data == null)
            {
                return false;
            }

            return AscensionSaveData.Data.ChallengeIsActive(
                ChallengeRegistry.BrokenBagChallengeType
            );
        }

        // Knife purchase control:
        // - BuyPeltsSequencer shows a knife normally.
        // - With Broken Bag active, the knife is hidden and input is disabled.
        private static void PatchBuyPeltsStateMachine(Harmony harmony)
        {
            // Finds the nested iterator type that holds the body of the BuyPelts coroutine by its
            // name prefix, since the coroutine's code runs in that type's MoveNext.
            Type stateMachine = typeof(BuyPeltsSequencer)
                .GetNestedTypes(BindingFlags.NonPublic)
                .FirstOrDefault(type => type.Name.StartsWith("<BuyPelts>d__", StringComparison.Ordinal));

            if (stateMachine == null)
            {
                Plugin.Log.LogError("[GalroVia Challenge] Could not find BuyPelts state machine.");
                return;
            }

            MethodInfo moveNext = AccessTools.Method(stateMachine, "MoveNext");
            if (moveNext == null)
            {
                Plugin.Log.LogError("[GalroVia Challenge] Could not find MoveNext() in BuyPelts state machine.");
                return;
            }

            // Patched as a transpiler, so the knife checks are built into BuyPelts itself and not
            // applied before or after it.
            harmony.Patch(
                moveNext,
                transpiler: new HarmonyMethod(
                    typeof(BrokenBagPatch),
                    nameof(BuyPelts_MoveNext_Transpiler)
                )
            );
        }

        /// <summary>
        /// Rewrites the first place where true is passed to GameObject.SetActive so it passes
        /// ShouldShowKnife() and calls ShowHunterActivation just before, then the first true passed
        /// to GenericMainInputInteractable.SetEnabled so it passes ShouldEnableKnife(); which
        /// object each call targets is assumed from the log messages, not checked.
        /// </summary>
        private static IEnumerable<CodeInstruction> BuyPelts_MoveNext_Transpiler(
            IEnumerable<CodeInstruction> instructions
        )
        {
            List<CodeInstruction> codes = new List<CodeInstruction>(instructions);

            MethodInfo setActiveMethod = AccessTools.Method(typeof(GameObject), nameof(GameObject.SetActive));
            MethodInfo setEnabledMethod = AccessTools.Method(typeof(GenericMainInputInteractable), nameof(GenericMainInputInteractable.SetEnabled));
            MethodInfo shouldShowKnifeMethod = AccessTools.Method(typeof(BrokenBagPatch), nameof(ShouldShowKnife));
            MethodInfo shouldEnableKnifeMethod = AccessTools.Method(typeof(BrokenBagPatch), nameof(ShouldEnableKnife));
            MethodInfo showChallenge = AccessTools.Method(typeof(BrokenBagPatch), nameof(ShowHunterActivation));

            // Missing methods are only logged; CallsMethod then finds no match for a null target,
            // and the warnings below report the patch as not applied.
            if (setActiveMethod == null)
            {
                Plugin.Log.LogError("[GalroVia Challenge] Could not find GameObject.SetActive.");
            }

            if (shouldShowKnifeMethod == null)
            {
                Plugin.Log.LogError("[GalroVia Challenge] Could not find ShouldShowKnife.");
            }

            if (shouldEnableKnifeMethod == null)
            {
                Plugin.Log.LogError("[GalroVia Challenge] Could not find ShouldEnableKnife.");
            }

            if (showChallenge == null)
            {
                Plugin.Log.LogError("[GalroVia Challenge] Could not find ShowHunterActivation.");
            }

            bool knifeShowPatched = false;
            bool knifeEnablePatched = false;
            bool activationPatched = false;

            for (int i = 0; i < codes.Count - 1; i++)
            {
                if (!IsLdcI4One(codes[i].opcode))
                {
                    continue;
                }

                if (!CallsMethod(codes[i + 1], setActiveMethod))
                {
                    continue;
                }

                // ShowHunterActivation takes no arguments and returns nothing, so putting it ahead
                // of the constant leaves the stack unchanged for SetActive.
                codes.Insert(i, new CodeInstruction(OpCodes.Call, showChallenge));

                // After the insert, index i points at the original constant again, and the call
                // put in its place pushes a bool just like the constant did.
                i++; // Skip the instruction we just inserted
                     // Replace the constant argument with ShouldShowKnife()'s result
                codes[i] = new CodeInstruction(OpCodes.Call, shouldShowKnifeMethod);
                knifeShowPatched = true;
                activationPatched = true;
                break;
            }

            // Starts again from the beginning of the list, which now includes the call inserted
            // above; only the first match is rewritten.
            for (int i = 0; i < codes.Count - 1; i++)
            {
                if (!IsLdcI4One(codes[i].opcode))
                {
                    continue;
                }

                if (!CallsMethod(codes[i + 1], setEnabledMethod))
                {
                    continue;
                }

                // Replace the constant argument with ShouldEnableKnife()'s result
                codes[i] = new CodeInstruction(OpCodes.Call, shouldEnableKnifeMethod);
                knifeEnablePatched = true;
                break;
            }

            if (!knifeShowPatched)
            {
                Plugin.Log.LogWarning("[GalroVia Challenge] Could not patch hunter knife GameObject.SetActive.");
            }

            if (!knifeEnablePatched)
            {
                Plugin.Log.LogWarning("[GalroVia Challenge] Could not patch hunter knife SetEnabled.");
            }

            if (!activationPatched)
            {
                Plugin.Log.LogWarning("[GalroVia Challenge] Could not patch hunter activation display.");
            }

            return codes;
        }

        private static void ShowHunterActivation()
        {
            if (!IsBrokenBagActive())
                return;

            ChallengeActivationUI.TryShowActivation(ChallengeRegistry.BrokenBagChallengeType);
        }

        /// <summary>
        /// Only the short one-byte form is matched; a 1 loaded in another form is not found.
        /// </summary>
        private static bool IsLdcI4One(OpCode opcode)
        {
            return opcode == OpCodes.Ldc_I4_1;
        }

        /// <summary>
        /// Both call and callvirt count, and the called method must be the same MethodInfo as the
        /// target.
        /// </summary>
        private static bool CallsMethod(CodeInstruction instruction, MethodInfo target)
        {
            if (instruction == null || target == null)
                return false;

            if (instruction.opcode != OpCodes.Call && instruction.opcode != OpCodes.Callvirt)
                return false;

            MethodInfo called = instruction.operand as MethodInfo;

            if (called == null)
                return false;

            return called == target;
        }

        /// <summary>
        /// Read every time BuyPelts reaches the rewritten call, so the knife follows the challenge
        /// state without patching again.
        /// </summary>
        private static bool ShouldShowKnife()
        {
            if (IsBrokenBagActive())
                return false;

            return true;
        }

        /// <summary>
        /// Same check as ShouldShowKnife, used for the knife's input instead of its visibility.
        /// </summary>
        private static bool ShouldEnableKnife()
        {
            if (IsBrokenBagActive())
                return false;

            return true;
        }

        /// <summary>
        /// Returning false skips the game's handler, so pressing the knife does nothing while the
        /// challenge is active.
        /// </summary>
        private static bool OnPurchaseKnifePressed_Prefix()
        {
            if (!IsBrokenBagActive())
                return true; // Normal game behavior

            return false; // Cancel purchase
        }
    }
}
