/*
 * Registers the mod's sigils and related content when the plugin loads, then applies the Harmony
 * patches in the assembly. Each Init or Register call runs once, in the listed order, from Awake.
 */
using System;
using BepInEx;
using DiskCardGame;
using HarmonyLib;
using InscryptionAPI.Helpers;
using InscryptionAPI.Card;
using InscryptionAPI.Guid;
using GBC;
using UnityEngine;
using Random = UnityEngine.Random;
using DiskCardGame;
using InscryptionAPI.Dialogue;

using APIPlugin = InscryptionAPI.Plugin;

namespace QualeRel
{
    [BepInPlugin(GUID, NAME, VERSION)]
    public class Plugin : BaseUnityPlugin
    {
        public const string GUID    = "GALROVIA.Puppeteer";
        public const string NAME    = "QualeRel";
        public const string VERSION = "1.0.0";

        private void Awake()
        {
            GALROVIA.Puppeteer.PuppeteerAPI.Init();
            GALROVIA.Puppet.PuppetAPI.Init();
            GALROVIA.PuppetFear.DenialAPI.Init();
            GALROVIA.Jester.JesterAPI.Init();
            GALROVIA.CarnivalMaster.CarnivalMasterAttack.Init();
            GALROVIA.PuppetFear.PuppetFearAPI.Init();
            GALROVIA.Puppet.PuppetRageAPI.Init();
            GALROVIA.PuppetFear.PuppetRejectionAPI.Init();
            GALROVIA.RagePuppet.RagePuppetAPI.Register();
            GALROVIA.SorrowPuppet.SorrowPuppetAPI.Register();
            GALROVIA.StubbornResistance.StubbornResistanceAPI.Init();

            // The plugin GUID doubles as the Harmony instance id. PatchAll runs only after all the
            // registrations above, and it scans this assembly for patch classes.
            Harmony harmony = new Harmony(GUID);
            harmony.PatchAll();
        }
    }
}
