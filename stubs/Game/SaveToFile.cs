// Stand-in for the card game's save on disk: the save file readied for play, and written as JSON into
// the player's data folder whenever the game saves.
using System.Collections.Generic;
using System.IO;
using UnityEngine;

namespace DiskCardGame
{
    public partial class SaveFile
    {
        public List<Ability> learnedAbilities = new List<Ability>();

        /// <summary>Readies the save for play: it takes up the abilities learned so far.</summary>
        public void Initialize() => learnedAbilities = ProgressionData.Data.learnedAbilities;
    }

    public static partial class SaveManager
    {
        public static string SaveFilePath => Path.Combine(Application.persistentDataPath, "SaveFile.gwsave");

        public static void SaveToFile(bool saveActiveScene = true) => File.WriteAllText(SaveFilePath, JsonUtility.ToJson(SaveFile, true));
    }
}
