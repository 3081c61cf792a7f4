/*
 * Persists the triggered-dialogue lists of four separate stores (sigil, evolution, card trait and
 * challenge) in one JSON file under Unity's persistent data path. Save gathers a list from each
 * store and writes it, and Load reads the file back and hands each list to its store. File and
 * parse errors are logged instead of thrown.
 */
using System;
using System.Collections.Generic;
using System.IO;
using GALROVIA.Evolution;
using GALROVIA.CardTraits;
using PritaTor;
using UnityEngine;
namespace GALROVIA.Dialogue;
public static class GALROVIA_SaveManager
{
    private static string PathFile => Path.Combine(Application.persistentDataPath, "GALROVIA_Save.json");
    [Serializable]
    private class DialogueSaveData
    {
        /// <summary>
        /// JsonUtility serializes these public fields of the [Serializable] class. Each one maps to
        /// one store's ID list.
        /// </summary>
        public List<string> SigilDialogues = new List<string>();
        public List<string> EvolutionDialogues = new List<string>();
        public List<string> TraitDialogues = new List<string>();
        public List<string> ChallengeDialogues = new List<string>();
    }
    public static void Save()
    {
        DialogueSaveData data = new DialogueSaveData
        {
            SigilDialogues = SigilDialogueSaveData.GetSaveList(),
            EvolutionDialogues = EvolutionAPI.GetTriggeredDialogues(),
            TraitDialogues = CardTraitDialogueSaveData.GetSaveList(),
            ChallengeDialogues = ChallengeDialogueSaveData.GetSaveList()
        };
        string json = JsonUtility.ToJson(data, prettyPrint: true);
        try
        {
            File.WriteAllText(PathFile, json);
        }
        catch (Exception ex)
        {
            Debug.LogError("GALROVIA Save Failed: " + ex.Message);
        }
    }
    public static void Load()
    {
        // With no file, as on a first run, the stores keep whatever they currently hold.
        if (!File.Exists(PathFile))
        {
            return;
        }
        // A read or parse failure is logged and leaves every store unchanged.
        try
        {
            string json = File.ReadAllText(PathFile);
            DialogueSaveData data = JsonUtility.FromJson<DialogueSaveData>(json);
            if (data != null)
            {
                SigilDialogueSaveData.LoadFromList(data.SigilDialogues);
                EvolutionAPI.LoadTriggeredDialogues(data.EvolutionDialogues);
                CardTraitDialogueSaveData.LoadFromList(data.TraitDialogues);
                ChallengeDialogueSaveData.LoadFromList(data.ChallengeDialogues);
            }
        }
        catch (Exception ex)
        {
            Debug.LogError("GALROVIA Load Failed: " + ex.Message);
        }
    }
}
