/*
 * BepInEx entry point. Awake registers each GALROVIA ability through its API's Init or Register
 * method, then creates a Harmony instance keyed by GUID and applies every patch class found in
 * this assembly.
 */
using System;
using BepInEx;
using DiskCardGame;
using HarmonyLib;
using InscryptionAPI.Card;
using InscryptionAPI.Helpers;
using UnityEngine;
using Object = UnityEngine.Object;

namespace QualeRel
{
    [BepInPlugin(GUID, NAME, VERSION)]
    public class Plugin : BaseUnityPlugin
    {
        public const string GUID = "GALROVIA.Puppeteer";
        public const string NAME = "QualeRel";
        public const string VERSION = "1.0.0";

        private void Awake()
        {
            // Each call stores a FullAbility that the matching behaviour's Ability property later
            // reads, so these must run before any card with those abilities is played.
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
            
            var harmony = new Harmony(GUID);
            harmony.PatchAll();
        }
    }
}
