/*
 * Checks the Blood Acolyte plugin's reaction when the player sacrifices a card while the Acolyte
 * is still in the hand. In the first test the Acolyte's gain lasts only for the battle. In the
 * second the card played carries the blood-devourer property, and the gain goes into the card's
 * own mods.
 */
using System.Linq;
using DiskCardGame;
using Xunit;

namespace GALROVIA.Tests.Parts
{
    public class BloodAcolyteTests
    {
        [Fact]
        public void SacrificeGivesTheAcolyteOneAttackAndCutsItsBloodCostForTheBattle()
        {
            Assert.Contains("plugin GALROVIA Blood Acolyte 1.0.0 (GALROVIA.Blood_Acolyte)", Loaded.Output);
            // The hand holds the Acolyte (index 0) and a plain Bullfrog (index 1). The Bullfrog is
            // played into slot 3 with the Squirrel in slot 0 as the sacrifice, which leaves the
            // Acolyte as the only card in hand.
            Loaded.Battle("player 0 Squirrel", "hand Bullfrog 1/2 Blood Acolyte", "hand Bullfrog", "play 1 3 0");
            var acolyte = Singleton<PlayerHand>.Instance.CardsInHand.Single();
            // The Acolyte's base attack of 1 plus the sacrifice bonus gives 2, and its blood cost
            // falls to 0.
            Assert.Equal((2, 0), (acolyte.Attack, acolyte.BloodCost()));
            // No mod is added to the card's info, so nothing outlives the battle.
            Assert.Empty(acolyte.Info.Mods);
        }

        [Fact]
        public void SacrificeForABloodDevourerMakesTheAttackPermanent()
        {
            Loaded.Battle("player 0 Squirrel", "hand Bullfrog 1/2 Blood Acolyte", "hand Bullfrog {GALROVIA_BLOOD_DEVOURER=true}", "play 1 3 0");
            var acolyte = Singleton<PlayerHand>.Instance.CardsInHand.Single();
            // The permanent mod carries the +1 attack.
            Assert.Equal(1, Assert.Single(acolyte.Info.Mods).attackAdjustment);
            // Attack is still 2, not 3, so the permanent mod and the battle bonus are not counted
            // twice.
            Assert.Equal((2, 0), (acolyte.Attack, acolyte.BloodCost()));
        }
    }
}
