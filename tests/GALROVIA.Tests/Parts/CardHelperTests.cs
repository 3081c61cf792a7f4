/*
 * Each test plays a battle through Loaded.Battle, whose lines place cards with stats, sigils and
 * braced extended properties. It then reads the board's player slots back to check form changes
 * tied to the shield, portrait swaps, Bell Toes counting as a bell, Daus striking back, and
 * Shrubgrass's dialogue.
 */
using InscryptionAPI.Card;
using DiskCardGame;
using System.Linq;
using Xunit;

namespace GALROVIA.Tests.Parts
{
    public class CardHelperTests
    {
        /// <summary>
        /// Reads the board singleton when called, so it sees whatever the most recent Battle left
        /// in that player slot.
        /// </summary>
        private static PlayableCard Player(int slot) => Singleton<BoardManager>.Instance.playerSlots[slot].Card;

        [Fact]
        public void ShieldLayerTurnsTheCardIntoItsOneShieldForm()
        {
            // The braces name the card's Normal and OneShield forms. After two rounds the card is
            // expected to have become its OneShield form.
            Loaded.Battle("player 0 Bullfrog 1/3 Molting {GALROVIA_BLOOD_BOLETE_ARMOR=true, GALROVIA.ShieldTransform.Normal=Bullfrog, GALROVIA.ShieldTransform.OneShield=Squirrel}",
                "turn player", "turn opponent", "turn player", "turn opponent");
            Assert.Equal("Squirrel", Player(0).Info.name);
            Assert.Equal("Squirrel", Player(0).Info.GetExtendedProperty("GALROVIA.ShieldTransform.OneShield"));
        }

        [Fact]
        public void AShieldThatBreaksWhileTheCardChangesFormIsSeenAtTheNextUpdate()
        {
            Loaded.Battle("player 0 Bullfrog 1/3 Molting {GALROVIA_BLOOD_BOLETE_ARMOR=true, GALROVIA.ShieldTransform.Normal=Bullfrog, GALROVIA.ShieldTransform.OneShield=Squirrel}",
                "turn player", "turn opponent");
            // The player's turn is started as a routine and stepped frame by frame only until the
            // form change lands, so the damage below arrives in the middle of that turn.
            UnityEngine.Engine.Start(Singleton<TurnManager>.Instance.PlayTurn(true));
            while (Player(0).Info.name != "Squirrel")
                UnityEngine.Engine.NextFrame();
            // The layer breaks while the change of form still waits; the next update turns it back.
            UnityEngine.Engine.Run(Player(0).TakeDamage(1, null));
            Player(0).UpdateFaceUpOnBoardEffects();
            // An empty routine is run only to give the engine one more pass before the name is
            // read.
            UnityEngine.Engine.Run(Enumerable.Empty<object>().GetEnumerator());
            Assert.Equal("Bullfrog", Player(0).Info.name);
        }

        [Fact]
        public void ASubmergedCardThatChangesFormComesUpAtItsOwnersNextUpkeep()
        {
            Loaded.Battle("slot 0 Submerge Slot", "player 0 Squirrel 1/3 Submerge, Molting {GALROVIA_BLOOD_BOLETE_ARMOR=true, GALROVIA.ShieldTransform.Normal=Squirrel, GALROVIA.ShieldTransform.OneShield=Bullfrog}",
                "player 1 Bee 0/9 Water Music", "opponent 0 Bee 1/9", "turn player", "turn opponent", "turn player", "turn opponent", "turn player");
            // Water Music gives the Bullfrog 1 power as it comes up at the last upkeep (2 → 3), and it strikes face up.
            Assert.Equal(("Bullfrog", 3), (Player(0).Info.name, Player(0).Attack));
            // The opponent's Bee ends at 3 of its 9 health, which shows the Bullfrog struck while
            // face up.
            Assert.Equal(3, Singleton<BoardManager>.Instance.opponentSlots[0].Card.Health);
        }

        [Fact]
        public void PortraitIsArmoredWhileTheShieldHolds()
        {
            string output = Loaded.Battle("player 0 Bullfrog 1/3 Molting {GALROVIA.NormalPortrait=Shrubgrass_Face, GALROVIA.ArmoredPortrait=Centipede_Face}",
                "turn player", "turn opponent", "turn player", "opponent 0 Bullfrog 1/3", "turn opponent");
            // The host's printed portraits show the armored portrait while the shield still holds.
            Assert.Contains("portraits: Bullfrog Centipede_Face.png", output);
            // The last line has the opponent's Bullfrog attack, and afterwards the card shows its
            // normal portrait again.
            Assert.Equal("Shrubgrass_Face.png", Player(0).RenderInfo.portrait.name);
        }

        [Fact]
        public void LostTailSwitchesToTheLostTailPortrait()
        {
            Loaded.Battle("player 2 Bullfrog 1/3 TailOnHit {GALROVIA.TailLostPortrait=SakuraCat_Face}", "opponent 2 Bullfrog 1/3", "turn opponent");
            // After the hit, slot 2 holds the Tail and the card itself has moved to slot 1, where
            // it shows the lost-tail portrait.
            Assert.Equal("Tail", Player(2).Info.name);
            Assert.Equal("SakuraCat_Face.png", Player(1).RenderInfo.portrait.name);
        }

        [Fact]
        public void BellToesCountsAsABellForBellProximity()
        {
            var output = Loaded.Battle("player 0 SquidBell", "player 1 GALROVIA_BELL_TOES", "hand SquidBell");
            // With Bell Toes beside it in slot 1, the SquidBell in slot 0 gets 1 power.
            Assert.Equal(1, Player(0).Attack);
            // In the hand it has no neighbours.
            Assert.Contains("hand:     SquidBell 0/2", output);
        }

        [Fact]
        public void DausStrikesBackAtTheCardThatDamagesBellToes()
        {
            Loaded.Battle("player 0 Daus", "player 1 GALROVIA_BELL_TOES", "opponent 1 Bullfrog 1/3", "turn opponent");
            // The attacking Bullfrog drops from 3 to 1 health.
            Assert.Equal(1, Singleton<BoardManager>.Instance.opponentSlots[1].Card.Health);
        }

        [Fact]
        public void ShrubgrassSpeaksOneLineOfItsOwnWhenPlayed()
        {
            string output = Loaded.Battle("hand GALROVIA_SHRUBGRASS", "play 0 1");
            // Assert.Single requires exactly one of the three lines to appear, not several.
            Assert.Single(new[] { "I'll do my best!", "Nice play, buddy!", "Shrubgrass incoming!" }, line => output.Contains("dialogue: " + line));
        }
    }
}
