using BepInEx;
using BepInEx.Configuration;
using DiskCardGame;
using HarmonyLib;
using InscryptionAPI.Card;
using InscryptionAPI.Helpers;
using UnityEngine;

namespace GALROVIA.Raid
{
    /// <summary>
    /// The GUID string must stay unchanged, since the Harmony instance below is created with the
    /// same id.
    /// </summary>
    [BepInPlugin("GALROVIA.Raid", "GALROVIA Raid", "1.0.0")]
    public class RaidPlugin : BaseUnityPlugin
    {
        /// <summary>
        /// Registers the ability before any card can use it, because RaidBehaviour.Ability reads
        /// RaidAPI.ability.
        /// </summary>
        private void Awake()
        {
            Logger.LogInfo("[GALROVIA Raid] Plugin loaded."); // Avem un id unic pentru a evita conflicte cu alte mod-uri (ex: "GALROVIA.Raid").
                                                            // Dacă cineva face un mod tot cu "Raid", BepInEx poate avea probleme. ID-ul "GALROVIA.Raid" e destul de unic.

            // Aplicam patch-urile Harmony din assembly
            var harmony = new Harmony("GALROVIA.Raid");
            harmony.PatchAll();

            // Inițializăm abilitățile noastre
            RaidAPI.Init();

            Logger.LogInfo("[GALROVIA Raid] Ability initialized.");
        }
    }
}
