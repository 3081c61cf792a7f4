/*
 * Keeps each sigil dialogue from showing more than once across sessions and tints the text of some
 * of them. On startup the plugin loads the saved dialogue flags and installs the Harmony patches.
 * ShowFirstTime checks the optional card-name limit and the saved ID set, then records and saves
 * the ID. It then picks a color from the trigger card, locks the camera and hand while the text
 * waits for input, and restores them afterwards. DialogueColorAPI.CurrentColor is the shared state
 * that the ShowMessage postfix reads to recolor the text mesh. The save patches reload the flags
 * when a save file initializes and write them whenever the game saves to file.
 */
using BepInEx;
using DiskCardGame;
using HarmonyLib;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using GALROVIA.Evolution;
using GALROVIA.CardTraits;
namespace GALROVIA.Dialogue;
[BepInPlugin("GALROVIA.Dialogue", "GALROVIA Dialogue", "1.0.0")]
public class Plugin : BaseUnityPlugin
{
    private void Awake()
    {
        // Loading before PatchAll means a game save that runs through the patched SaveToFile
        // writes the restored sets, not empty ones.
        GALROVIA_SaveManager.Load();
        new Harmony("GALROVIA.Dialogue").PatchAll();
        Debug.Log("GALROVIA Dialogue Loaded");
    }
}
public static class SigilDialogueAPI
{
    /// <summary>
    /// True only from the point the view and hand are locked until the finally block releases them.
    /// </summary>
    public static bool ShowingDialogue;
    public static IEnumerator ShowFirstTime(string sigilID, string dialogue)
    {
        return ShowFirstTime(sigilID, dialogue, null, null);
    }
    public static IEnumerator ShowFirstTime(string sigilID, string dialogue, PlayableCard triggerCard)
    {
        return ShowFirstTime(sigilID, dialogue, triggerCard, null);
    }
    public static IEnumerator ShowFirstTime(string sigilID, string dialogue, PlayableCard triggerCard, string limitCardName)
    {
        // With a limit name set, only a trigger card whose Info.name matches it exactly can show
        // the text. For example, a limit of "A" with a null trigger card exits here without
        // marking the ID.
        if (!string.IsNullOrEmpty(limitCardName) && (triggerCard == null || triggerCard.Info == null || triggerCard.Info.name != limitCardName))
        {
            yield break;
        }
        if (SigilDialogueSaveData.HasTriggered(sigilID))
        {
            yield break;
        }
        // The ID is marked and the file is written before the text appears, so the dialogue is not
        // offered again even if the session ends while it is on screen.
        SigilDialogueSaveData.AddTriggered(sigilID);
        GALROVIA_SaveManager.Save();
        // Cleared first so a color from an earlier call never carries over. Only the two named
        // cards set one; every other card keeps the default color.
        DialogueColorAPI.CurrentColor = null;
        if (triggerCard != null && triggerCard.Info != null)
        {
            string cardName = triggerCard.Info.name;
            if (cardName == "GALROVIA_WIND_PTEROSAUR")
            {
                DialogueColorAPI.CurrentColor = Color.cyan;
            }
            if (cardName == "GALROVIA_BEE_QUEEN")
            {
                DialogueColorAPI.CurrentColor = Color.yellow;
            }
        }
        // Locking the camera and the hand stops the player from acting while ShowUntilInput waits.
        ShowingDialogue = true;
        if (ViewManager.Instance != null)
        {
            ViewManager.Instance.Controller.LockState = ViewLockState.Locked;
        }
        if (PlayerHand.Instance != null)
        {
            PlayerHand.Instance.PlayingLocked = true;
        }
        // Because this is an iterator, the finally block also runs when the enumerator is disposed
        // early, so the locks and the color are released.
        try
        {
            if (TextDisplayer.Instance != null)
            {
                yield return TextDisplayer.Instance.ShowUntilInput(dialogue);
            }
        }
        finally
        {
            if (PlayerHand.Instance != null)
            {
                PlayerHand.Instance.PlayingLocked = false;
            }
            if (ViewManager.Instance != null)
            {
                ViewManager.Instance.Controller.LockState = ViewLockState.Unlocked;
            }
            DialogueColorAPI.CurrentColor = null;
            ShowingDialogue = false;
        }
    }
}
public static class SigilDialogueSaveData
{
    /// <summary>
    /// In-memory set of shown sigil IDs. It is persisted only through GALROVIA_SaveManager.
    /// </summary>
    private static HashSet<string> Triggered = new HashSet<string>();
    public static int Count => Triggered.Count;
    public static bool HasTriggered(string id)
    {
        if (string.IsNullOrEmpty(id))
        {
            return false;
        }
        return Triggered.Contains(id);
    }
    /// <summary>
    /// Null or empty IDs are never stored, which matches HasTriggered returning false for them.
    /// </summary>
    public static void AddTriggered(string id)
    {
        if (string.IsNullOrEmpty(id))
        {
            return;
        }
        if (!Triggered.Contains(id))
        {
            Triggered.Add(id);
        }
    }
    public static void Remove(string id)
    {
        if (string.IsNullOrEmpty(id))
        {
            return;
        }
        Triggered.Remove(id);
    }
    public static void Clear()
    {
        Triggered.Clear();
    }
    public static List<string> GetSaveList()
    {
        return new List<string>(Triggered);
    }
    /// <summary>
    /// Replaces the whole set. Null data leaves it empty, and empty entries are skipped.
    /// </summary>
    public static void LoadFromList(List<string> data)
    {
        Triggered.Clear();
        if (data == null)
        {
            return;
        }
        foreach (string item in data)
        {
            if (!string.IsNullOrEmpty(item))
            {
                Triggered.Add(item);
            }
        }
    }
}
[HarmonyPatch]
public static class SigilDialogueSavePatch
{
    [HarmonyPatch(typeof(SaveFile), "Initialize")]
    [HarmonyPostfix]
    public static void InitializePostfix()
    {
        GALROVIA_SaveManager.Load();
    }
    [HarmonyPatch(typeof(SaveManager), "SaveToFile")]
    [HarmonyPostfix]
    public static void SaveToFilePostfix(bool saveActiveScene)
    {
        GALROVIA_SaveManager.Save();
    }
}
[HarmonyPatch(typeof(TextDisplayer), "ShowMessage")]
public static class TextDisplayerColorPatch
{
    [HarmonyPostfix]
    public static void Postfix(TextDisplayer __instance)
    {
        if (!DialogueColorAPI.CurrentColor.HasValue)
        {
            return;
        }
        // The private textMesh is reached by reflection and its writable "color" property is set.
        // If any step comes back null, the text keeps its current color.
        FieldInfo textMeshField = AccessTools.Field(typeof(TextDisplayer), "textMesh");
        if (textMeshField == null)
        {
            return;
        }
        object textMesh = textMeshField.GetValue(__instance);
        if (textMesh == null)
        {
            return;
        }
        PropertyInfo colorProp = textMesh.GetType().GetProperty("color");
        if (colorProp != null && colorProp.CanWrite)
        {
            colorProp.SetValue(textMesh, DialogueColorAPI.CurrentColor.Value);
        }
    }
}
public static class DialogueColorAPI
{
    /// <summary>
    /// Null means the text displayer's default color is left as is.
    /// </summary>
    public static Color? CurrentColor;
}
