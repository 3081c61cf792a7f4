/*
 * On Unity's Awake, this BepInEx plugin runs five static Init calls in turn, then applies every
 * Harmony patch in its assembly under the plugin's own GUID.
 */
using BepInEx;
using GBC;
using HarmonyLib;
using InscryptionAPI.Card;
using InscryptionAPI.Dialogue;
using InscryptionAPI.Ascension;
using DiskCardGame;
using UnityEngine;
using System.Reflection.Emit;

namespace EvleTia
{
    [BepInPlugin("GALROVIA.Chinese", "EvleTia", "1.0.0")]
    public class Plugin : BaseUnityPlugin
    {
        void Awake()
        {
            RulebookTranslations.Init();
            AbilityTranslations.Init();
            CardTranslations.Init();
            DialogueTranslations.Init();
            ChallengeTranslations.Init();

            var harmony = new Harmony("GALROVIA.Chinese");
            // PatchAll runs after every Init call, so their setup is done before any patch here
            // takes effect.
            harmony.PatchAll();
            Logger.LogInfo("EvleTia loaded");
        }
    }
}
