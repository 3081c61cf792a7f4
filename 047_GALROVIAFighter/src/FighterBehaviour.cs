/*
 * Gives the card with Fighter a random temporary boost each time it kills another card: either +1
 * attack or +2 health, at roughly even odds. A BepInEx plugin registers the ability when it loads.
 */
using System.Collections;
using DiskCardGame;
using UnityEngine;

namespace GALROVIA.Fighter
{
    public class FighterBehaviour : AbilityBehaviour
    {
        public override Ability Ability => FighterAPI.ability.Id;

        public override bool RespondsToOtherCardDie(PlayableCard card, CardSlot deathSlot, bool fromCombat, PlayableCard killer)
        {
            // Only deaths caused by this very card count; all other deaths are ignored, including
            // those with no killer.
            return killer == base.Card;
        }

        public override IEnumerator OnOtherCardDie(PlayableCard card, CardSlot deathSlot, bool fromCombat, PlayableCard killer)
        {
            yield return base.PreSuccessfulTriggerSequence();
            yield return new WaitForSeconds(0.3f);

            // Random.value lies between 0 and 1, so each kill picks attack about half the time.
            bool gainAttack = Random.value < 0.5f;

            // Temporary +1 attack or +2 health on this card.
            CardModificationInfo mod = new CardModificationInfo();
            if (gainAttack)
            {
                mod.attackAdjustment = 1;
            }
            else
            {
                mod.healthAdjustment = 2;
            }
            base.Card.AddTemporaryMod(mod);

            // The flash effect and rulebook learning play only if the card is still alive after
            // the boost.
            if (!base.Card.Dead)
            {
                base.Card.Anim.LightNegationEffect();
                yield return new WaitForSeconds(0.3f);
                yield return base.LearnAbility(0f);
            }
        }
    }

    [BepInEx.BepInPlugin("GALROVIA.Fighter", "GALROVIA Fighter", "1.0.0")]
    public class Plugin : BepInEx.BaseUnityPlugin
    {
        void Awake()
        {
            // Registration happens once, when the plugin wakes.
            FighterAPI.Init();
            Logger.LogInfo("GALROVIA Fighter loaded.");
        }
    }
}
