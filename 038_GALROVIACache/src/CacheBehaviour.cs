/*
 * When the card holding the Cache ability kills another card, this runs the ability. It adds a
 * random unlocked consumable to the run, or draws the card from CardToDraw when the consumable
 * slots are full. CreateDrawnCard comes from DrawCreatedCard and uses that property.
 */
using System.Collections;
using DiskCardGame;

namespace GALROVIA.Cache
{
    public class CacheBehaviour : DrawCreatedCard
    {
        public override Ability Ability => CacheAPI.ability.Id;

        protected override CardInfo CardToDraw
        {
            get
            {
                // If the lookup gives null, copying mods is skipped and null is passed on to the
                // caller.
                CardInfo card = CardLoader.GetCardByName("GALROVIA_CONSUMABLE_SQUIRREL");

                if (card != null)
                {
                    card.Mods.AddRange(
                        base.GetNonDefaultModsFromSelf(new[] { Ability })
                    );
                }

                return card;
            }
        }

        public override bool RespondsToOtherCardDie(
            PlayableCard card,
            CardSlot deathSlot,
            bool fromCombat,
            PlayableCard killer)
        {
            // Only deaths where this card is the killer start the ability.
            return killer == Card;
        }

        public override IEnumerator OnOtherCardDie(
            PlayableCard card,
            CardSlot deathSlot,
            bool fromCombat,
            PlayableCard killer)
        {
            yield return PreSuccessfulTriggerSequence();

            // For example, with MaxConsumables at 3 and 3 items held, this check fails and a card
            // is drawn instead.
            if (RunState.Run.consumables.Count < RunState.Run.MaxConsumables)
            {
                RunState.Run.consumables.Add(
                    ItemsUtil.GetRandomUnlockedConsumable(GetRandomSeed()).name
                );

                // This refreshes the item display so the new consumable shows before the short
                // pause and LearnAbility.
                Singleton<ItemsManager>.Instance.UpdateItems(false);

                yield return new UnityEngine.WaitForSeconds(0.2f);

                yield return LearnAbility(0f);
            }
            else
            {
                yield return CreateDrawnCard();
            }
        }
    }
}
