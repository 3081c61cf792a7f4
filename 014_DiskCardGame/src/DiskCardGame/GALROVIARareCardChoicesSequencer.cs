using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace DiskCardGame
{
    public partial class GALROVIARareCardChoicesSequencer
    {
        /// <summary>
        /// The boss reward: boons picked by weight come out of the box, one more when Boon Box is
        /// active, and the run gains the one the player picks.
        /// </summary>
        public IEnumerator ChooseRareCard()
        {
            ForceCleanupSelectableCards();
            List<BoonData> boons = SelectWeightedBoons(BoonsUtil.AllData, IsBoonBoxChallengeActive() ? 4 : 3);
            SelectableCard chosen = null;
            foreach (BoonData boon in boons)
            {
                SelectableCard card = new GameObject(boon.displayedName).AddComponent<SelectableCard>();
                card.transform.SetParent(box);
                card.CursorSelectEnded = c => chosen = c;
                selectableCards.Add(card);
            }
            yield return new WaitUntil(() => chosen != null);
            RunState.Run.playerDeck.AddBoon(boons[selectableCards.IndexOf(chosen)].type);
            ForceCleanupSelectableCards();
            SafeDestroyDeckPileCards();
            Singleton<GameFlowManager>.Instance.TransitionToGameState(GameState.Map);
        }
    }
}
