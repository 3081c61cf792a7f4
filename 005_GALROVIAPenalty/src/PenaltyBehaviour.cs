/*
 * Runs the Penalty effect when a card carrying the ability resolves on the board. It first plays
 * the base class's trigger sequence, reached through reflection, then deals 1 damage to the card's
 * owner through LifeManager.
 */
using System.Collections;
using DiskCardGame;
using HarmonyLib;
using System.Reflection;

namespace GALROVIA.Penalty
{
    public class PenaltyBehaviour : AbilityBehaviour
    {
        /// <summary>
        /// Looked up once by name; if it is null, the trigger sequence is skipped and only the
        /// damage is shown.
        /// </summary>
        private static readonly MethodInfo PreSuccessfulTriggerSequenceMethod =
            AccessTools.Method(
                typeof(AbilityBehaviour),
                "PreSuccessfulTriggerSequence",
                null,
                null
            );

        public override Ability Ability => PenaltyAPI.ability.Id;

        public override bool RespondsToResolveOnBoard() => true;

        public override IEnumerator OnResolveOnBoard()
        {
            // With no card or no LifeManager, the ability does nothing, and no damage is dealt.
            if (Card == null || LifeManager.Instance == null)
                yield break;

            yield return InvokePreSuccessfulTriggerSequence();

            // A card not owned by the opponent damages the player; an opponent's card damages the
            // opponent.
            bool toPlayer = !Card.OpponentCard;
            yield return LifeManager.Instance.ShowDamageSequence(
                1,
                1,
                toPlayer,
                0.125f,
                null,
                0f,
                true
            );
        }

        private IEnumerator InvokePreSuccessfulTriggerSequence()
        {
            if (PreSuccessfulTriggerSequenceMethod == null)
                yield break;

            // Stepping the returned iterator and yielding each Current makes the caller wait
            // through the same steps as the base sequence.
            object result = PreSuccessfulTriggerSequenceMethod.Invoke(this, null);
            if (result is IEnumerator sequence)
            {
                while (sequence.MoveNext())
                    yield return sequence.Current;
            }
        }
    }
}
