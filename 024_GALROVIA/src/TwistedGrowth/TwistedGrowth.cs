/*
 * Registers Twisted Growth and defines its behaviour. The behaviour grows its card at the end of
 * the owner's turn. A kill flag is set whenever this card is credited as killer. The flag decides
 * between +1 Health and +1 Power +2 Health, then is cleared after each growth and at the other
 * side's upkeep.
 */
using System.Collections;
using System.Reflection;
using InscryptionAPI.Card;
using InscryptionAPI.Helpers;
using DiskCardGame;
using UnityEngine;

namespace GALROVIA.TwistedGrowth
{
    public static class TwistedGrowthAPI
    {
        public static AbilityManager.FullAbility ability;

        public static void Init()
        {
            AbilityInfo info = ScriptableObject.CreateInstance<AbilityInfo>();
            info.name = "Twisted Growth";
            info.rulebookName = "Twisted Growth";
            info.metaCategories = new System.Collections.Generic.List<AbilityMetaCategory> { AbilityMetaCategory.Part1Rulebook };
            info.powerLevel = 3;
            info.opponentUsable = false;
            info.canStack = false;

            Texture icon = TextureHelper.GetImageAsTexture("GalroVia_Twisted_Growth.png");
            FieldInfo fi = typeof(AbilityInfo).GetField("rulebookDescription", BindingFlags.NonPublic | BindingFlags.Instance);
            if (fi != null)
                fi.SetValue(info, "At the end of the owner's turn, [creature] gains 1 Health. If [creature] killed a creature this turn, it gains 1 Power and 2 Health instead.");

            ability = AbilityManager.Add("GALROVIA", info, typeof(TwistedGrowthBehaviour), icon);
        }
    }

    public class TwistedGrowthBehaviour : ExtendedAbilityBehaviour
    {
        public override Ability Ability => TwistedGrowthAPI.ability.Id;

        /// <summary>
        /// Cleared at the other side's upkeep and right after each growth, so a growth counts any
        /// kill since the later of those two points.
        /// </summary>
        private bool killedThisTurn = false;

        /// <summary>
        /// Fires when playerUpkeep differs from the card's side. A player card (OpponentCard false)
        /// therefore runs on the opponent's upkeep, where the flag is reset.
        /// </summary>
        public override bool RespondsToUpkeep(bool playerUpkeep)
        {
            if (Card != null && !Card.Dead && Card.OnBoard && Card.OpponentCard == playerUpkeep)
            {
                return true;
            }
            return false;
        }

        public override IEnumerator OnUpkeep(bool playerUpkeep)
        {
            killedThisTurn = false;
            yield break;
        }

        public override bool RespondsToOtherCardDie(PlayableCard card, CardSlot deathSlot, bool fromCombat, PlayableCard killer)
        {
            if (Card != null && !Card.Dead && Card.OnBoard && killer == Card)
            {
                return true;
            }
            return false;
        }

        public override IEnumerator OnOtherCardDie(PlayableCard card, CardSlot deathSlot, bool fromCombat, PlayableCard killer)
        {
            if (killer == Card)
            {
                killedThisTurn = true;
            }
            yield break;
        }

        /// <summary>
        /// Fires at the end of the owner's own turn: a player card (OpponentCard false) responds
        /// when playerTurnEnd is true.
        /// </summary>
        public override bool RespondsToTurnEnd(bool playerTurnEnd)
        {
            if (Card != null && !Card.Dead && Card.OnBoard && Card.OpponentCard != playerTurnEnd)
            {
                return true;
            }
            return false;
        }

        public override IEnumerator OnTurnEnd(bool playerTurnEnd)
        {
            if (Card == null || Card.Dead || !Card.OnBoard)
            {
                yield break;
            }

            yield return PreSuccessfulTriggerSequence();

            // Example: a 1/2 card that killed this turn gets +1 attack and +2 health and shows
            // 2/4; without a kill it shows 1/3. Each turn end adds another mod, so the gains add
            // up over turns.
            CardModificationInfo mod = new CardModificationInfo();

            if (killedThisTurn)
            {
                mod.attackAdjustment = 1;
                mod.healthAdjustment = 2;
            }
            else
            {
                mod.healthAdjustment = 1;
            }

            Card.AddTemporaryMod(mod);
            killedThisTurn = false;

            yield return LearnAbility(0.25f);
        }
    }
}
