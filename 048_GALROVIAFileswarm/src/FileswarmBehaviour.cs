/*
 * Summons a replacement card into the slot of an ally that died in combat. RespondsToOtherCardDie
 * filters the event, and OnOtherCardDie does the work. Giant or Terrain cards are refused with a
 * negation animation and first-time dialogue. Otherwise it creates the card named by the owner's
 * "Fileswarm" extended property, or Squirrel if that is blank. It then tags the new card with a
 * private marker holding this behaviour's instance id, and the filter reads that id so a card this
 * instance summoned does not trigger it again on death.
 */
using System.Collections;
using DiskCardGame;
using InscryptionAPI.Card;
using UnityEngine;
using GALROVIA.Dialogue;

namespace GALROVIA.Fileswarm;

public class FileswarmBehaviour : AbilityBehaviour
{
    public static Ability ability;

    public override Ability Ability => ability;

    private const string EXTENDED_PROPERTY = "Fileswarm";
    private const string DEFAULT_CARD = "Squirrel";

    private const string REJECT_DIALOGUE = "FileswarmReject";
    private const string SUCCESS_DIALOGUE = "FileswarmSuccess";

    public override bool RespondsToOtherCardDie(
        PlayableCard card,
        CardSlot deathSlot,
        bool fromCombat,
        PlayableCard killer)
    {
        // The sigil acts only while its owner is alive on the board.
        if (Card == null || !Card.OnBoard || Card.Dead)
            return false;

        if (card == null || deathSlot == null)
            return false;

        if (!fromCombat)
            return false;

        // Compares sides, so only the owner's allies count, whichever side the owner is on.
        if (card.OpponentCard != Card.OpponentCard)
            return false;

        if (card == Card)
            return false;

        if (card.Info == null)
            return false;

        FileswarmSpawnMarker marker =
            card.GetComponent<FileswarmSpawnMarker>();

        // Don't retrigger from Fileswarm's own spawned cards.
        if (marker != null && marker.SourceId == GetInstanceID())
            return false;

        return true;
    }

    public override IEnumerator OnOtherCardDie(
        PlayableCard card,
        CardSlot deathSlot,
        bool fromCombat,
        PlayableCard killer)
    {
        // Repeats the null checks, since the trigger can run apart from the filter.
        if (card == null || card.Info == null || deathSlot == null)
            yield break;

        yield return base.PreSuccessfulTriggerSequence();

        if (
            card.Info.HasTrait(Trait.Giant)
            || card.Info.HasTrait(Trait.Terrain)
        )
        {
            Card.Anim.StrongNegationEffect();
            yield return new WaitForSeconds(0.15f);

            yield return SigilDialogueAPI.ShowFirstTime(
                REJECT_DIALOGUE,
                "You really think this will work?"
            );

            yield break;
        }

        yield return new WaitForSeconds(0.5f);

        // Checks the slot again after the half-second wait.
        if (deathSlot == null)
            yield break;

        string spawnedCardName = Card.Info.GetExtendedProperty(
            EXTENDED_PROPERTY
        );

        // An empty or whitespace-only property falls back to "Squirrel".
        if (string.IsNullOrWhiteSpace(spawnedCardName))
            spawnedCardName = DEFAULT_CARD;

        CardInfo spawnedCard = CardLoader.GetCardByName(spawnedCardName);

        // A null lookup ends the sequence without summoning.
        if (spawnedCard == null)
            yield break;

        // Only summon into a valid empty slot.
        if (deathSlot.Card != null && !deathSlot.Card.Dead)
            yield break;

        yield return Singleton<BoardManager>.Instance.CreateCardInSlot(
            spawnedCard,
            deathSlot,
            0.15f
        );

        // Makes sure a card is in the slot before tagging it.
        if (deathSlot.Card == null)
            yield break;

        FileswarmSpawnMarker marker =
            deathSlot.Card.gameObject.GetComponent<FileswarmSpawnMarker>();

        if (marker == null)
        {
            marker = deathSlot.Card.gameObject
                .AddComponent<FileswarmSpawnMarker>();
        }

        // Overwrites any earlier id, so the most recent summoner owns the marker.
        marker.SourceId = GetInstanceID();

        yield return SigilDialogueAPI.ShowFirstTime(
            SUCCESS_DIALOGUE,
            "Attracted some annoying stuff..."
        );

        yield return base.LearnAbility(0f);
    }

    /// <summary>
    /// Tag component whose SourceId is compared with GetInstanceID in RespondsToOtherCardDie.
    /// </summary>
    private class FileswarmSpawnMarker : MonoBehaviour
    {
        public int SourceId;
    }
}
