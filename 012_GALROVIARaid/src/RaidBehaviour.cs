using System.Collections;
using DiskCardGame;
using UnityEngine;

namespace GALROVIA.Raid
{
    public class RaidBehaviour : AbilityBehaviour
    {
        // Această proprietate leagă comportamentul de info-ul creat în API.
        public override Ability Ability => RaidAPI.ability.Id;

        // Indicăm că ne interesează evenimentul OnResolveOnBoard
        public override bool RespondsToResolveOnBoard()
        {
            // Always true, so the effect fires on every play with no board condition.
            return true;
        }

        // Acest lucru rulează cand cartea a fost pusă pe board.
        public override IEnumerator OnResolveOnBoard()
        {
            // The trigger feedback plays before the board check, so it shows even when the board
            // is missing and no damage is dealt.
            yield return PreSuccessfulTriggerSequence();
            if (Singleton<BoardManager>.Instance == null)
            {
                yield break;
            }
            // Parcurgem toate sloturile inamice.
            foreach (CardSlot slot in Card.OpponentCard ? Singleton<BoardManager>.Instance.PlayerSlotsCopy : Singleton<BoardManager>.Instance.OpponentSlotsCopy)
            {
                // Empty slots are skipped, so an empty opposing board deals no damage.
                if (slot == null || slot.Card == null)
                {
                    continue;
                }

                // Dăunăm 1 punct fiecărei creaturi a adversarului.
                yield return slot.Card.TakeDamage(1, Card);
            }

            // Marcăm abilitatea ca învățată.
            yield return LearnAbility(0.25f);
        }
    }
}
