/*
 * Persists this mod's once-only dialogue records to a JSON file in the game's persistent data
 * folder, separate from the game's own save. Save gathers four string lists from the sigil,
 * evolution, card trait and challenge stores into one DialogueSaveData and writes it. Load reads
 * the file back and hands each list to its store's loader. Both log failures instead of throwing,
 * so a bad file does not stop the caller.
 */
using System;
using System.IO;
using UnityEngine;
using GALROVIA.CardTraits;

namespace GALROVIA.Dialogue
{
    public static class GALROVIA_SaveManager
    {
        private static string PathFile
        {
            get
            {
                return Path.Combine(
                    Application.persistentDataPath,
                    "GALROVIA_Save.json"
                );
            }
        }

        public static void Save()
        {
            var data = new DialogueSaveData();

            data.SigilDialogues = SigilDialogueSaveData.GetSaveList();
            data.EvolutionDialogues = GALROVIA.Evolution.EvolutionAPI.GetTriggeredDialogues();
            data.TraitDialogues = CardTraitDialogueSaveData.GetSaveList();
            data.ChallengeDialogues = PritaTor.ChallengeDialogueSaveData.GetSaveList();

            string json = JsonUtility.ToJson(data, true);

            // Only the disk write is guarded; a failure is logged and the in-memory records stay
            // as they were.
            try
            {
                File.WriteAllText(PathFile, json);
            }
            catch (Exception e)
            {
                Debug.LogError(
                    "GALROVIA Save Failed: " + e.Message
                );
            }
        }

        public static void Load()
        {
            // With no file yet, every store keeps whatever it already holds rather than being
            // cleared.
            if (!File.Exists(PathFile))
            {
                return;
            }

            try
            {
                string json = File.ReadAllText(PathFile);

                var data =
                    JsonUtility.FromJson<DialogueSaveData>(
                        json
                    );

                if (data == null)
                {
                    return;
                }

                SigilDialogueSaveData.LoadFromList(data.SigilDialogues);
                GALROVIA.Evolution.EvolutionAPI.LoadTriggeredDialogues(data.EvolutionDialogues);
                CardTraitDialogueSaveData.LoadFromList(data.TraitDialogues);
                PritaTor.ChallengeDialogueSaveData.LoadFromList(data.ChallengeDialogues);
            }
            catch (Exception e)
            {
                Debug.LogError(
                    "GALROVIA Load Failed: " + e.Message
                );
            }
        }

        /// <summary>
        /// Lists rather than sets, because JsonUtility serializes List&lt;string&gt; fields of a
        /// [Serializable] class but not HashSet.
        /// </summary>
        [Serializable]
        private class DialogueSaveData
        {
            public System.Collections.Generic.List<string> SigilDialogues = new System.Collections.Generic.List<string>();
            public System.Collections.Generic.List<string> EvolutionDialogues = new System.Collections.Generic.List<string>();
            public System.Collections.Generic.List<string> TraitDialogues = new System.Collections.Generic.List<string>();
            public System.Collections.Generic.List<string> ChallengeDialogues = new System.Collections.Generic.List<string>();
        }
    }
}
