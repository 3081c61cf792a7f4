/*
 * Checks that saving the game writes all four seen-dialogue lists into the GALROVIA save file.
 */
using System.IO;
using UnityEngine;
using Xunit;

namespace GALROVIA.Tests.Parts
{
    public class DialogueTests
    {
        [Fact]
        public void SavingTheGameWritesTheFourSeenLists()
        {
            string file = Path.Combine(Application.persistentDataPath, "GALROVIA_Save.json");
            // The file is deleted first, so any text read back can only have come from this save.
            File.Delete(file);
            Loaded.Battle("save");
            string json = File.ReadAllText(file);
            foreach (var list in new[] { "SigilDialogues", "EvolutionDialogues", "TraitDialogues", "ChallengeDialogues" })
                Assert.Contains(list, json);
        }
    }
}
