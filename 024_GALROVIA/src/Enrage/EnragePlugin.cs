/*
 * Serves as the BepInEx plugin entry point that sets up the mod's custom sigils and stat icons.
 * Awake calls each Init in turn, which builds and registers that piece with the Inscryption API.
 * It then creates a Harmony instance that applies every [HarmonyPatch] class in the assembly,
 * including the opening-hand and slot-attack patches.
 */
using BepInEx;
using BepInEx.Configuration;
using DiskCardGame;
using HarmonyLib;
using UnityEngine;
using InscryptionAPI;
using GALROVIA.DoubleDraw;
using GALROVIA.Arbiter;
using GALROVIA.WaterMusic;
using GALROVIA.Molting;
using GALROVIA.Osteophagia;
using GALROVIA.WondrousBrush;
using GALROVIA.ArmorStrike;
using GALROVIA.EnrageArmor;
using GALROVIA.ForcedMarch;
using GALROVIA.Lightning;
using GALROVIA.TwistedGrowth;
using GALROVIA.FatalBargain;
using GALROVIA.Hover;
using GALROVIA.BrittleCopy;
using GALROVIA.PackThief;
using GALROVIA.EndlessBreeding;
using GALROVIA.UndyingRest;
using GALROVIA.Fragile;
using GALROVIA.BloodDependency;
using GALROVIA.VanishingAct;
using GALROVIA.CardSteal;
using GALROVIA.StressResponse;
using GALROVIA.DeathBurst;
using GALROVIA.Opportunist;
using GALROVIA.Deathborn;
using GALROVIA.Decay;
using GALROVIA.Parasite;
using GALROVIA.MalformedSpikes;
using GALROVIA.Ambush;
using GALROVIA.OpportunistStrike;
using GALROVIA.CentralStrike;
using GALROVIA.Bait;
using GALROVIA.InstinctiveContainment;
using GALROVIA.Bloomguard;
using GALROVIA.AntsFall;
using GALROVIA.ForceEntry;
using GALROVIA.FoulSten;
using GALROVIA.Miser;

namespace GALROVIA.Enrage;
[BepInPlugin(PluginGuid, PluginName, PluginVersion)]
public class EnragePlugin : BaseUnityPlugin
{
    /// <summary>
    /// The GUID identifies the plugin to BepInEx, and the same string is used as the Harmony id
    /// below.
    /// </summary>
    public const string PluginGuid = "GALROVIA.Enrage";
    public const string PluginName = "GALROVIA Enrage";
    public const string PluginVersion = "1.0.0";

    private void Awake()
    {
        EnrageAPI.Init();
		DoubleDrawAPI.Init();
		ArbiterAPI.Init();
		WaterMusicAPI.Init();
		MoltingAPI.Init();
		// Imitator and SageBehaviour register special stat icons rather than sigils, each through
		// its own Init.
		Imitator.Init();
		SageBehaviour.Init();
		OsteophagiaAPI.Init();
		WondrousBrushAPI.Init();
		ArmorStrikeAPI.Init();
		EnrageArmorAPI.Init();
		ForcedMarchAPI.Init();
		LightningAPI.Init();
		TwistedGrowthAPI.Init();
		FatalBargainAPI.Init();
		HoverAPI.Init();
		BrittleCopyAPI.Init();
		PackThiefAPI.Init();
		EndlessBreedingAPI.Init();
		UndyingRestAPI.Init();
		FragileAPI.Init();
		BloodDependencyAPI.Init();
		VanishingActAPI.Init();
		CardStealAPI.Init();
		StressResponseAPI.Init();
		DeathBurstAPI.Init();
		OpportunistAPI.Init();
		DeathbornAPI.Init();
		DecayAPI.Init();
		ParasiteAPI.Init();
		MalformedSpikesAPI.Init();
		AmbushAPI.Init();
		OpportunistStrikeAPI.Init();
		CentralStrikeAPI.Init();
		BaitAPI.Init();
		InstinctiveContainmentAPI.Init();
		BloomguardAPI.Init();
		AntsFallAPI.Init();
		ForceEntryAPI.Init();
		FoulStenAPI.Init();
		MiserAPI.Init();
		// Patching happens only after every Init call has returned.
		Harmony harmonyInstance = new Harmony("GALROVIA.Enrage");
		harmonyInstance.PatchAll();
    }
}
