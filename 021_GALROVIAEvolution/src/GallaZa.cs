/*
 * Wires card evolutions from extended properties on each card and plays a line of dialogue after
 * an evolution finishes. RegisterAll reads GALROVIA_EvolveFrom, GALROVIA_EvolveTurns and
 * GALROVIA_EvolveDialogue from every card, sets the base card's evolution and records it in
 * EvolutionAPI's static dictionaries. The plugin runs RegisterAll once the card list is filled,
 * and again one second after each scene load. Two Harmony patches on
 * PlayableCard.TransformIntoCard work as a pair: the prefix stores the expected target per card
 * instance, and the postfix runs the game's own coroutine to its end, checks that target and shows
 * the dialogue.
 */
using BepInEx;
using HarmonyLib;
using System.Collections;
using System.Collections.Generic;
using DiskCardGame;
using InscryptionAPI.Card;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace GALROVIA.Evolution
{
    // API䞻䜓
    public static class EvolutionAPI
    {
        // 進化関係の蟞曞
        public static Dictionary<string, string> Evolutions = new Dictionary<string, string>();
        /// <summary>
        /// Keyed by the pre-evolution card name, like Evolutions and EvolutionDialogues.
        /// </summary>
        public static Dictionary<string, int> Turns = new Dictionary<string, int>();
        public static Dictionary<string, string> EvolutionDialogues = new Dictionary<string, string>();
        
        // 再生済みの進化セリフ
        public static HashSet<string> TriggeredEvolutionDialogues = new HashSet<string>();

        // 進化を登録
        public static void AddEvolution(string from, string to, int turns, string dialogue = null)
        {
            // Calling again for the same source overwrites its target and turn count, so repeated
            // registration replaces entries rather than adding new ones.
            Evolutions[from] = to;
            Turns[from] = turns;
            // An empty or null dialogue leaves any dialogue stored earlier for that source in
            // place.
            if (!string.IsNullOrEmpty(dialogue)) EvolutionDialogues[from] = dialogue;
        }

        // 進化完了時1回だけ再生するためのガヌド
        public static bool ShouldTriggerEvolutionDialogue(string cardName)
        {
            // Returns true only the first time for a given name; any later call with the same name
            // returns false.
            if (TriggeredEvolutionDialogues.Contains(cardName)) return false;
            TriggeredEvolutionDialogues.Add(cardName);

            // 即保存する
            GALROVIA.Dialogue.GALROVIA_SaveManager.Save();

            return true;
        }

        // セヌブ／ロヌド系
        public static List<string> GetTriggeredDialogues()
        {
            // Returns a new list so the caller can't change the set itself.
            return new List<string>(TriggeredEvolutionDialogues);
        }

        public static void LoadTriggeredDialogues(List<string> data)
        {
            // Clearing first makes a load replace the set rather than merge into it; null data
            // leaves the set empty.
            TriggeredEvolutionDialogues.Clear();
            if (data == null) return;
            foreach (var s in data)
            {
                if (!string.IsNullOrEmpty(s))
                    TriggeredEvolutionDialogues.Add(s);
            }
        }

        public static void ClearTriggeredDialogues() => TriggeredEvolutionDialogues.Clear();
    }

    // 進化情報
    public class EvolutionData
    {
        public string target;
        public int turns;
        public string dialogue;
    }

    // 進化セリフ再生
    [HarmonyPatch(typeof(PlayableCard))]
    public static class EvolutionDialoguePatch
    {
        // 進化前に送りたい情報だけ退避する
        private static Dictionary<PlayableCard, string> BeforeEvolutionTarget
            = new Dictionary<PlayableCard, string>();

        [HarmonyPatch(nameof(PlayableCard.TransformIntoCard))]
        [HarmonyPrefix]
        public static void Prefix(PlayableCard __instance, CardInfo evolvedInfo)
        {
            // The prefix doesn't return a bool, so these early returns only skip the bookkeeping
            // and never stop the transform itself.
            if (__instance == null || __instance.Info == null || evolvedInfo == null) return;

            // 進化を出す側自分の情報
            string evolveFrom = evolvedInfo.GetExtendedProperty("GALROVIA_EvolveFrom");
            if (string.IsNullOrEmpty(evolveFrom)) return;

            // 今回の進化対象かチェック自分が変化元の時だけ
            if (__instance.Info.name != evolveFrom) return;

            // Keyed by the card instance, so transforms of different cards on the board don't mix
            // their targets.
            BeforeEvolutionTarget[__instance] = evolvedInfo.name;
        }

        // 進化実行のPostfix
        [HarmonyPatch(nameof(PlayableCard.TransformIntoCard))]
        [HarmonyPostfix]
        public static IEnumerator Postfix(IEnumerator result, PlayableCard __instance, CardInfo evolvedInfo)
        {
            // 本来の進化処理を最後まで回す
            while (result.MoveNext())
                yield return result.Current;

            // 進化完了したあとの追加処理
            if (__instance == null || evolvedInfo == null) yield break;

            // No entry means the prefix found no matching source for this instance, so no dialogue
            // is shown.
            if (!BeforeEvolutionTarget.TryGetValue(__instance, out string targetName))
                yield break;

            // Removing the entry here means each recorded target is used for one transform only.
            BeforeEvolutionTarget.Remove(__instance);

            // 進化の送り先が違うなら何もしない
            if (evolvedInfo.name != targetName) yield break;

            // 進化後のセリフ
            string dialogue = evolvedInfo.GetExtendedProperty("GALROVIA_EvolveDialogue");
            if (string.IsNullOrEmpty(dialogue)) yield break;

            // The dialogue coroutine is nested in the returned enumerator, so it runs before the
            // transform counts as done for the caller.
            yield return ShowEvolutionDialogue(dialogue, evolvedInfo);
        }

        // 進化後にセリフを再生
        private static IEnumerator ShowEvolutionDialogue(string dialogue, CardInfo evolvedInfo)
        {
            // セリフの色
            GALROVIA.Dialogue.DialogueColorAPI.CurrentColor = null;

            // 進化先が特定のカードならセリフの色を赤にする
            if (evolvedInfo != null && evolvedInfo.name == "GALROVIA_ABERRATION_FLESH")
                GALROVIA.Dialogue.DialogueColorAPI.CurrentColor = new Color(0.65f, 0.05f, 0.05f);

            // フレームの終わりまで待つ
            yield return new WaitForEndOfFrame();

            // The finally block resets the color when the dialogue ends, and also if the
            // enumerator is disposed part way through.
            try
            {
                // 進化セリフ再生
                if (TextDisplayer.Instance != null)
                {
                    yield return TextDisplayer.Instance.ShowUntilInput(
                        dialogue,
                        -2.5f,
                        0.5f
                    );
                }
            }
            finally
            {
                GALROVIA.Dialogue.DialogueColorAPI.CurrentColor = null;
            }
        }
    }

    // 進化を読み込む
    public static class EvolutionManager
    {
        public static void RegisterAll()
        {
            foreach (var card in CardManager.AllCardsCopy)
            {
                // Only cards that name a source card take part; each such card is the evolved form
                // of that source.
                string evolveFrom = card.GetExtendedProperty("GALROVIA_EvolveFrom");
                if (string.IsNullOrEmpty(evolveFrom)) continue;

                // 進化前のカヌドを探す
                CardInfo baseCard = CardManager.AllCardsCopy.Find(x => x.name == evolveFrom);
                if (baseCard == null) continue;

                // Default turn count: a missing or non-numeric GALROVIA_EvolveTurns, such as
                // "abc", fails TryParse and leaves 1, while "3" gives 3.
                int turns = 1;
                string turnsText = card.GetExtendedProperty("GALROVIA_EvolveTurns");
                if (int.TryParse(turnsText, out int parsedTurns))
                    turns = parsedTurns;

                // 進化を設定
                if (baseCard.evolveParams == null || baseCard.evolveParams.evolution != card)
                    baseCard.SetEvolve(card, turns);

                // The turn count is set even when the evolution was already in place, so a changed
                // value applies on re-registration.
                if (baseCard.evolveParams != null)
                    baseCard.evolveParams.turnsToEvolve = turns;

                // 進化セリフ
                string dialogue = card.GetExtendedProperty("GALROVIA_EvolveDialogue");

                // Stored under the base card's name, so that name is the key in all three
                // dictionaries.
                EvolutionAPI.AddEvolution(baseCard.name, card.name, turns, dialogue);
            }
        }

    }

// 初期化
[BepInPlugin("GALROVIA.Evolution", "GALROVIA Evolution", "1.0.0")]
    public class Plugin : BaseUnityPlugin
    {
        void Awake()
        {
            var harmony = new Harmony("GALROVIA.Evolution");
            // Patching must happen before any transform runs, or the prefix and postfix won't
            // fire.
            harmony.PatchAll();

            SceneManager.sceneLoaded += OnSceneLoaded;

            StartCoroutine(InitialRegister());

            UnityEngine.Debug.Log("GALROVIA Evolution Loaded");
        }

        // 初期化最初に1回だけ
        IEnumerator InitialRegister()
        {
            // Registration needs the full card list, so this waits until it exists and is not
            // empty.
            yield return new WaitUntil(() =>
                CardManager.AllCardsCopy != null &&
                CardManager.AllCardsCopy.Count > 0
            );

            yield return new WaitForSeconds(1f);

            EvolutionManager.RegisterAll();
        }

        private void OnSceneLoaded(Scene scene, LoadSceneMode mode)
        {
            // Each scene load starts a new delayed registration, which overwrites the stored
            // entries.
            StartCoroutine(DelayedSceneRegister());
        }

        private IEnumerator DelayedSceneRegister()
        {
            yield return new WaitForSeconds(1f);
            EvolutionManager.RegisterAll();
        }
    }
}
