/*
 * Runs the carnival master fusion. CarnivalTraitAPI reads the fusion settings from the extended
 * properties of a card with the GALROVIA_CarnivalMaster trait. CheckCarnivalFusion looks on the
 * board for such a master that has all its listed material cards on its side. Fusion then plays
 * the master's trait dialogue, removes the master and its materials, spawns the transform card in
 * the master's slot and adds that card to the run deck. A static flag keeps overlapping checks
 * from starting a second fusion.
 */
using System.Collections;
using HarmonyLib;
using UnityEngine;
using DiskCardGame;
using InscryptionAPI.Card;

namespace GALROVIA.CardTraits
{
    public static class CarnivalTraitAPI
    {
        public const string Trait = "GALROVIA_CarnivalMaster";

        public const string NeedCards = "GALROVIA_TraitNeedCards";

        public const string TransformCard = "GALROVIA_TraitTransformCard";

        public const string DialogueID = "GALROVIA_TraitDialogueID";

        public const string Dialogue = "GALROVIA_TraitDialogue";

        /// <summary>
        /// Every getter here returns null when the card lacks the trait, and otherwise returns the
        /// raw property value.
        /// </summary>
        public static string GetNeedCards(PlayableCard card)
        {
            if (!CardTraitHelper.HasTrait(card, Trait))
                return null;

            return card.Info.GetExtendedProperty(NeedCards);
        }

        public static string GetTransformCard(
            PlayableCard card)
        {
            if (!CardTraitHelper.HasTrait(card, Trait))
                return null;

            return card.Info.GetExtendedProperty(
                TransformCard
            );
        }

        public static string GetDialogueID(
            PlayableCard card)
        {
            if (!CardTraitHelper.HasTrait(card, Trait))
                return null;

            return card.Info.GetExtendedProperty(
                DialogueID
            );
        }

        public static string GetDialogue(
            PlayableCard card)
        {
            if (!CardTraitHelper.HasTrait(card, Trait))
                return null;

            return card.Info.GetExtendedProperty(
                CarnivalTraitAPI.Dialogue
            );
        }
    }

    public static class CarnivalMasterTraitPatch
    {
        /// <summary>
        /// True while Fusion is running. CheckCarnivalFusion returns at once while it is set, so a
        /// check started during a fusion cannot begin another.
        /// </summary>
        private static bool transforming = false;

        public static IEnumerator CheckCarnivalFusion()
        {
            if (transforming)
                yield break;

            var board = Singleton<BoardManager>.Instance;

            if (board == null)
                yield break;

            // Fuses at most one master per call. The first master, among the slots GetSlots(true)
            // returns, that has a full set of materials fuses, and the method then stops.
            foreach (CardSlot slot in board.GetSlots(true))
            {
                if (slot.Card == null)
                    continue;

                PlayableCard master =
                    slot.Card;

                if (!CardTraitHelper.HasTrait(
                    master,
                    "GALROVIA_CarnivalMaster"))
                    continue;

                PlayableCard[] cards =
                    FindCards(master);

                if (cards == null)
                    continue;

                yield return Fusion(
                    master,
                    cards
                );

                yield break;
            }
        }

        /// <summary>
        /// Splits the NeedCards property on commas. For each trimmed name it takes the first card
        /// on the master's side with that exact name that is neither the master nor already picked.
        /// Example: "A, A, B" needs two distinct A cards and one B. With only one A on the board,
        /// found holds 2 of 3 entries and the method returns null.
        /// </summary>
        private static PlayableCard[] FindCards(
            PlayableCard master)
        {
            string requireCards =
                CarnivalTraitAPI.GetNeedCards(master);

            if (string.IsNullOrEmpty(requireCards))
                return null;

            string[] needs =
                requireCards.Split(',');

            System.Collections.Generic.List<PlayableCard>
                found =
                    new System.Collections.Generic.List<
                        PlayableCard>();

            foreach (string need in needs)
            {
                foreach (CardSlot slot in
                    Singleton<BoardManager>
                    .Instance
                    .GetSlots(!master.OpponentCard))
                {
                    if (slot.Card == null)
                        continue;

                    if (slot.Card == master)
                        continue;

                    if (found.Contains(slot.Card))
                        continue;

                    if (slot.Card.Info.name ==
                        need.Trim())
                    {
                        found.Add(
                            slot.Card
                        );

                        break;
                    }
                }
            }

            // Any name left unmatched makes the counts differ, so only a complete set of materials
            // is ever returned.
            if (found.Count != needs.Length)
                return null;

            return found.ToArray();
        }

        private static IEnumerator Fusion(
            PlayableCard master,
            PlayableCard[] materials)
        {
            // Set before the first yield so the flag covers the dialogue, the animations and the
            // spawn below.
            transforming = true;

            CardInfo result =
                CardLoader.GetCardByName(
                    CarnivalTraitAPI.GetTransformCard(
                        master
                    )
                );

            // When no card info comes back, the fusion ends without touching the board. The flag
            // is cleared on this path too, so later checks still run.
            if (result == null)
            {
                transforming = false;
                yield break;
            }

            // The slot is captured before the master is destroyed, because the new card is spawned
            // there.
            CardSlot spawnSlot =
                master.Slot;

            yield return
                CardTraitDialogueManager.TryTrigger(
                    master
                );

            master.Anim.ExitBoard(
                0.5f,
                Vector3.zero
            );

            foreach (PlayableCard card in materials)
            {
                card.Anim.ExitBoard(
                    0.5f,
                    Vector3.zero
                );
            }

            // Waits slightly longer than the 0.5 second exit animations before the objects are
            // destroyed.
            yield return new WaitForSeconds(0.6f);

            Object.Destroy(
                master.gameObject
            );

            foreach (PlayableCard card in materials)
            {
                Object.Destroy(
                    card.gameObject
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

            // Only adds the result to the deck. The master and the material cards are not removed
            // from it.
            CarnivalMasterFusionManager.AddCard(
                result
            );

            transforming = false;
        }
    }
}
