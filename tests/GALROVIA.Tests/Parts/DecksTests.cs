/*
 * Checks that the twelve starter decks are listed and that a new run begins with the chosen deck.
 * Dispose leaves a fresh, non-Ascension run for later tests.
 */
using System.Linq;
using DiskCardGame;
using Xunit;

namespace GALROVIA.Tests.Parts
{
    public class DecksTests : System.IDisposable
    {
        public void Dispose()
        {
            SaveFile.IsAscension = false;
            RunState.Run = new RunState();
        }

        [Fact]
        public void TheTwelveDecksCanBeChosenAndANewRunStartsWithTheChosenOne()
        {
            // Each deck prints one load-output line that starts with the starter deck prefix.
            Assert.Equal(12, Loaded.Output.Split('\n').Count(l => l.StartsWith("  starter deck ")));
            Loaded.Battle("newrun Cat:");
            Assert.Equal(new[] { "Cat", "GALROVIA_LYNX", "GALROVIA_CAT_OF_ULTHAR" }, RunState.Run.playerDeck.Cards.Take(3).Select(c => c.name));
        }
    }
}
