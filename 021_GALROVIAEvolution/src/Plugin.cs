/*
 * Applies every Harmony patch in the assembly when the plugin wakes. It then registers evolution
 * rules once the card list is filled, and again after every scene load. Each registration waits
 * one second first, and repeated runs overwrite the same keys.
 */
using System.Collections;
using BepInEx;
using HarmonyLib;
using UnityEngine;
using InscryptionAPI.Card;
using UnityEngine.SceneManagement;

namespace GALROVIA.Evolution
{
    [BepInPlugin("GALROVIA.Evolution", "GALROVIA Evolution", "1.0.0")]
    public class Plugin : BaseUnityPlugin
    {
        private void Awake()
        {
            Harmony harmony = new Harmony("GALROVIA.Evolution");
            harmony.PatchAll();

            SceneManager.sceneLoaded += OnSceneLoaded;
            StartCoroutine(InitialRegister());

            Debug.Log("GALROVIA Evolution Loaded");
        }

        private IEnumerator InitialRegister()
        {
            // Waiting for a non-empty list means RegisterAll has cards to scan.
            yield return new WaitUntil(() => CardManager.AllCardsCopy != null && CardManager.AllCardsCopy.Count > 0);
            yield return new WaitForSeconds(1f);
            EvolutionManager.RegisterAll();
        }

        private void OnSceneLoaded(Scene scene, LoadSceneMode mode)
        {
            StartCoroutine(DelayedSceneRegister());
        }

        private IEnumerator DelayedSceneRegister()
        {
            yield return new WaitForSeconds(1f);
            EvolutionManager.RegisterAll();
        }

    }
}
