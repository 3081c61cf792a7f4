/*
 * Runs the jackal fusion. CheckJackalFusion looks among the slots from GetSlots(true) for the
 * first GALROVIA_Jackal card that has its condition card in an adjacent slot. Fusion then shows
 * the jackal's trait dialogue, removes both cards and spawns the transform card in the jackal's
 * slot. Finally it swaps both cards for the new one in the run deck. A static flag makes any check
 * return at once while a fusion is in progress.
 */
using System.Collections;
using HarmonyLib;
using UnityEngine;
using DiskCardGame;

namespace GALROVIA.CardTraits
{
    public static class JackalTraitPatch
    {
        private static bool transforming = false;

        public static IEnumerator CheckJackalFusion()
        {
            if (transforming)
                yield break;

            if (Singleton<BoardManager>.Instance == null)
                yield break;

            foreach (CardSlot slot in Singleton<BoardManager>.Instance.GetSlots(true))
            {
                if (slot.Card == null)
                    continue;

                PlayableCard jackal =
                    slot.Card;

                if (!CardTraitHelper.HasTrait(
                        jackal,
                        "GALROVIA_Jackal"))
                    continue;

                PlayableCard wolf =
                    FindWolf(jackal);

                if (wolf != null)
                {
                    yield return Fusion(
                        jackal,
                        wolf
                    );

                    yield break;
                }
            }
        }

        /// <summary>
        /// Compares each adjacent card's exact name with the jackal's condition property and
        /// returns the first match, or null if nothing matches.
        /// </summary>
        private static PlayableCard FindWolf(
            PlayableCard jackal)
        {
            foreach (CardSlot slot in
                Singleton<BoardManager>.Instance.GetAdjacentSlots(jackal.Slot))
            {
                if (slot.Card == null)
                    continue;

                if (slot.Card.Info.name ==
                    JackalTraitAPI.GetConditionCard(jackal))
                {
                    return slot.Card;
                }
            }

            return null;
        }

        private static IEnumerator Fusion(
            PlayableCard jackal,
            PlayableCard wolf)
        {
            // Set before the first yield and cleared on both exit paths, so a check that overlaps
            // the dialogue, the animations or the spawn does nothing.
            transforming = true;

            CardInfo result =
                CardLoader.GetCardByName(
                    JackalTraitAPI.GetTransformCard(
                        jackal
                    )
                );

            if (result == null)
            {
                transforming = false;
                yield break;
            }

            // The slot and both CardInfo objects are captured now, because the card objects are
            // destroyed before the spawn and the deck update need them.
            CardSlot spawnSlot =
                jackal.Slot;

            CardInfo jackalInfo =
                jackal.Info;

            CardInfo wolfInfo =
                wolf.Info;

            yield return
                CardTraitDialogueManager.TryTrigger(
                    jackal
                );

            if (jackal != null)
            {
                jackal.Anim.ExitBoard(
                    0.5f,
                    Vector3.zero
                );
            }

            if (wolf != null)
            {
                wolf.Anim.ExitBoard(
                    0.5f,
                    Vector3.zero
                );
            }

            // Waits slightly longer than the 0.5 second exit animations before the objects are
            // destroyed.
            yield return new WaitForSeconds(0.6f);

            if (jackal != null)
            {
                Object.Destroy(
                    jackal.gameObject
                );
            }

            if (wolf != null)
            {
                Object.Destroy(
                    wolf.gameObject
                );
            }

            yield return new WaitForSeconds(0.2f);

            yield return Singleton<BoardManager>
                .Instance
                .CreateCardInSlot(
                    result,
                    spawnSlot,
                    0.1f,
                    true
                );

            // Unlike the carnival fusion, the deck loses the jackal and wolf entries by name as
            // well as gaining the result.
            JackalFusionManager
                .ReplaceDeckCards(
                    jackalInfo,
                    wolfInfo,
                    result
                );

            transforming = false;
        }
    }
}
